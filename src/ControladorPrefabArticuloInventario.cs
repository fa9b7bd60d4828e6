/*
 * Drives one inventory item entry in the main menu. It holds the DatosInventario set through
 * ProductoAsociado and forwards selection, upgrade and sound requests to the menu controller and
 * audio manager found by path in Awake. The yaActivado flag keeps a selection from being reported
 * twice; for items with a Toggle it is cleared when the toggle is switched off, and
 * ConfirmarUsoBebida sets it after a drink is used.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayerIOClient;
using Firebase;
using Firebase.Auth;

namespace Drasarel{
	public class ControladorPrefabArticuloInventario : MonoBehaviour {

		private ControladorMenuPrincipal controlador_menu_principal;
		private DatosInventario datosInventario;
		private GestorSistemaParticulas sistemaParticulas;
        private bool yaActivado;
        private GestorEfectosSonidos gestorEfectosSonidos;
        /// <summary>
        /// First Toggle among the children; it is null for items that have none, which changes how
        /// selection is handled.
        /// </summary>
        private  Toggle toggleOpcionEquipacion;

		private void Awake(){

			datosInventario = null;

			controlador_menu_principal = GameObject.Find("/MenuPrincipal").GetComponent<ControladorMenuPrincipal>();
            gestorEfectosSonidos = GameObject.Find("/App/GestorAudio/EfectosSonidos").GetComponent<GestorEfectosSonidos>();
            

            sistemaParticulas = null;
			yaActivado = false;

            toggleOpcionEquipacion = this.gameObject.GetComponentInChildren<Toggle>();

		}

		public DatosInventario DameProductoAsociado(){
			return datosInventario;
		}

		public void ProductoAsociado(DatosInventario datos){
			datosInventario = datos;
		}

		public void SistemaParticulas(GestorSistemaParticulas emisor){
			sistemaParticulas = emisor;
		}

		public void ArticuloSeleccionado(){

			// Once reported, a selection is not sent again until a toggled item is switched off.
			if(yaActivado){
                //ARTICULO YA SELECCIONADO, ESTO SOLO SUCEDE SI ES UNA EQUIPACIÓN
                if (toggleOpcionEquipacion != null)
                {
                    if(!toggleOpcionEquipacion.isOn)
                       yaActivado = false;
                }

            }else{
                // Toggled items are reported only when switched on, so turning the toggle off
                // never counts as a selection.
                if (toggleOpcionEquipacion != null)
                {
                    if (toggleOpcionEquipacion.isOn)
                    {
                        controlador_menu_principal.ArticuloInventarioSeleccionado(datosInventario, this);
                        yaActivado = true;
                    }
                }
                else
                {
                    // Items without a toggle are reported once, and nothing in this class clears
                    // the flag for them afterwards.
                    controlador_menu_principal.ArticuloInventarioSeleccionado(datosInventario, this);
                    yaActivado = true;
                }
			}
		}

		public void ConfirmarUsoBebida(){
			yaActivado = true;

			// Particles are optional; when an emitter was set, they start from the child named
			// BotonUsar.
			if(sistemaParticulas != null){
				sistemaParticulas.Fuente(this.gameObject.transform.Find("BotonUsar").gameObject);
				sistemaParticulas.Play();
			}
		}

        public void ActivarMejoras(){
            controlador_menu_principal.ActivarMejorasPanelComprarMejoraEquipacion(datosInventario);
        }

        public void MostrarMejoras(){
            controlador_menu_principal.MostrarMejorasPanelComprarMejoraEquipacion(datosInventario);
        }

        public void AudioFX(int tipo)
        {
            // 0, 1 and 2 pick the main, secondary and accept sounds; any other value plays
            // nothing.
            switch (tipo)
            {
                case 0:
                    gestorEfectosSonidos.AudioFXBotonPrincipal();
                    break;
                case 1:
                    gestorEfectosSonidos.AudioFXBotonSecundario();
                    break;
                case 2:
                    gestorEfectosSonidos.AudioFXBotonAceptar();
                    break;
            }
          
        }

        public void AudioFXBotonPrincipalOSecundario(int tipo)
        {
            // Only 0 and 5 play a sound (main and secondary); other values are ignored.
            switch (tipo)
            {
                case 0:
                    gestorEfectosSonidos.AudioFXBotonPrincipal();
                    break;
                case 5:
                    gestorEfectosSonidos.AudioFXBotonSecundario();
                    break;
            }

        }
    }
}
