/*
 * Links a shop item entry to its ProductoTienda and, when the entry is selected, passes that
 * product as a purchase to the main menu controller found in Awake.
 */
using UnityEngine;

namespace Drasarel{
	public class ControladorPrefabArticuloTienda : MonoBehaviour {

		private ControladorMenuPrincipal controlador_menu_principal;
		private ProductoTienda productoTienda;

		void Awake(){

			productoTienda = null;

			controlador_menu_principal = GameObject.Find("/MenuPrincipal").GetComponent<ControladorMenuPrincipal>();
		}

		public ProductoTienda DameProductoTienda(){
			return productoTienda;
		}

		public void ProductoAsociado(ProductoTienda producto){
			productoTienda = producto;
		}

		public void ArticuloSeleccionado(){
			// Selecting before ProductoAsociado has been called does nothing.
			if(productoTienda != null){
				controlador_menu_principal.ArticuloTiendaComprado(productoTienda);
			}
		}
	}
}
