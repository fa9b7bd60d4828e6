/*
 * Button handlers for an offer panel. The offer data passed in through DatosOferta goes to
 * ControladorMenuPrincipal on purchase, and closing forwards to its monetization panel close.
 */
using UnityEngine;

namespace Drasarel
{
	public class GestorPanelOferta : MonoBehaviour {
		private DatosOferta datos_oferta;
		public void BotonComprarOferta() {
			// Looks up "/MenuPrincipal" on every click; buying before DatosOferta has been called
			// passes null.
			GameObject go_menu_principal = GameObject.Find ("/MenuPrincipal");
			ControladorMenuPrincipal controlador_menu_principal = go_menu_principal.GetComponent<ControladorMenuPrincipal> ();
			controlador_menu_principal.BotonComprarOferta (datos_oferta);
		}
	
		public void DatosOferta(DatosOferta datos) {
			datos_oferta = datos;
		}
		public void CerrarOferta () {
			GameObject go_menu_principal = GameObject.Find ("/MenuPrincipal");
			ControladorMenuPrincipal controlador_menu_principal = go_menu_principal.GetComponent<ControladorMenuPrincipal> ();
			controlador_menu_principal.BotonCerrarPanelMonetizacion ();
		}
	}
}
