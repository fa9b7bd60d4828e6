/*
 * Holds a friend's team id and name for one friend entry. When AmigoMarcado runs, it reports both
 * values to the ControladorMenuPrincipal found at "/MenuPrincipal" in Awake.
 */
using UnityEngine;


namespace Drasarel
{
	public class GestorRegistroAmigo : MonoBehaviour {
		private string kii_id_equipo_amigo;
		private string nombre_equipo_amigo;

		private ControladorMenuPrincipal controlador_menu_principal;
		// Use this for initialization
		void Awake () {
			controlador_menu_principal = GameObject.Find ("/MenuPrincipal").GetComponent<ControladorMenuPrincipal>();
		}

		public void KiiIdEquipoAmigo(string kii_id_equipo_amigo) {
			this.kii_id_equipo_amigo = kii_id_equipo_amigo;
		}
		public string DameKiiIdEquipoAmigo() {
			return kii_id_equipo_amigo;
		}
		public void NombreEquipoAmigo(string nombre_equipo_amigo) {
			this.nombre_equipo_amigo = nombre_equipo_amigo;
		}
		public string DameNombreEquipoAmigo() {
			return nombre_equipo_amigo;
		}
		public void AmigoMarcado() {
			// Sends whatever values were set last; a value never set is passed as null.
			controlador_menu_principal.RegistroAmigoMarcado (kii_id_equipo_amigo, nombre_equipo_amigo);
		}
	}
}
