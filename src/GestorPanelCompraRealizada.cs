/*
 * Holds the product type and inventory data attached to a completed-purchase panel, which other
 * scripts set and read back through paired setter and getter methods.
 */
using UnityEngine;

namespace Drasarel
{
	public class GestorPanelCompraRealizada : MonoBehaviour {

		private int tipo_producto;
		private DatosInventario datos_inventario;
		public void TipoProductoAsociado(int tipo_producto) {
			this.tipo_producto = tipo_producto;
		}
		public int DameTipoProducto() {
			return tipo_producto;
		}
		public void DatosInventarioAsociado(DatosInventario datos_inventario) {
			this.datos_inventario = datos_inventario;
		}
		public DatosInventario DameDatosInventario() {
			return datos_inventario;
		}
	}
}
