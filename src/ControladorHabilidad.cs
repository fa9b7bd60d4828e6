/*
 * Drives one ability toggle in the UI. ValorDisponible sets the remaining count and whether the
 * ability can be used, HabilidadInfinita makes it usable with no count shown, and
 * HabilidadConsumida spends one use. When the toggle is on, Pulsado passes codigoHabilidad to
 * ControladorJuego if the ability is usable, and otherwise switches the toggle back off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Drasarel {
	public class ControladorHabilidad : MonoBehaviour {
		private ControladorJuego controladorJuego;

		private int codigoHabilidad;

		// Cantidad de activaciones disponibles para esta habilidad
		private int disponible;

		// Objeto Toggle asociado a esta habilidad
		private Toggle toggleHabilidad;

		// Texto asociado al disponible
		private Text textoCantDisponible;

		// Activada
		private bool activada;

		void Awake(){
			controladorJuego = GameObject.Find ("/Juego").GetComponent<ControladorJuego> ();

			textoCantDisponible = transform.Find ("Disponibles").GetComponent<Text> ();

			toggleHabilidad = gameObject.GetComponent<Toggle> ();
			toggleHabilidad.isOn = false;

			textoCantDisponible.text = "0";
			disponible = 0;
			activada = false;

			// Stays -1 until CodigoHabilidad is called, and that -1 is what would be sent to
			// ActivarHabilidad.
			codigoHabilidad = -1;
		}

		public void CodigoHabilidad(int codigo) {
			codigoHabilidad = codigo;
		}

		public void Pulsado(){
			if (toggleHabilidad.isOn) {
				if(activada) {
					controladorJuego.ActivarHabilidad(codigoHabilidad);
				}
				else {
					DesactivarHabilidad();
				}
			}
		}

		public void DesactivarHabilidad() {
			if (toggleHabilidad.isOn) {
				toggleHabilidad.isOn = false;
			}
		}

		public bool EstaActiva(){
			return toggleHabilidad.isOn && activada;
		}

		public void ValorDisponible(int dispuesto){
			disponible = dispuesto;

			if (disponible > 0) {
				textoCantDisponible.text = disponible.ToString ();
				activada = true;
			}
			else {
				// Negative values are clamped to 0 and disable the ability.
				disponible = 0;
				textoCantDisponible.text = "0";
				activada = false;
			}
		}
		public void HabilidadInfinita(){
			activada = true;

			textoCantDisponible.text = string.Empty;
		}

		public int DameDisponible() {
			return disponible;
		}

		public void HabilidadConsumida() {
			if (disponible > 0) {
				disponible--;
			}
			// Example: with disponible at 1, it drops to 0, the label shows "0" and activada
			// becomes false.
			ValorDisponible (disponible);
		}
	}

}
