using UnityEngine;
using Firebase.Database;

namespace Drasarel
{
    /// <summary>
    /// Shop offer. Products 2 and 3 are only meaningful when productos_pack is 1; a single product
    /// uses only the first slot.
    /// </summary>
    public class DatosOferta
    {
        public int id;
        public int id_categoria;
        public string nombre;
        public string linea_texto_1;
        public string linea_texto_1_ingles;
        /// <summary>
        /// A value of -1 must be checked before any comparison against the current day, or an
        /// unlimited offer would look expired.
        /// </summary>
        public int dia_fin; //-1 = ilimitado
        public int dia_inicio;
        public int tipo_divisa; //1 = monedas, 2 = billetes 
        /// <summary>
        /// Any price calculation has to treat -1 as an amount chosen by the user and not as a
        /// negative price.
        /// </summary>
        public int cantidad_divisa; //Si es -1, la cantidad de divisa es a elección del usuario
        public string id_google_store;
        public int regla; //0 = ofertas normales y ofertas del día, 1 = cakes (tienda de pasta)
        public int productos_pack; //0 = Producto suelto, 1  = Pack de 3 productos
        public int id_producto_1;
        public int tipo_producto_1; //1 = SlotInventario, 2 = ObjetoInventario
        public int cantidad_producto_1; //Si es -1, la cantidad de producto es a elección del usuario
        public int id_producto_2;
        public int tipo_producto_2; //1 = SlotInventario, 2 = ObjetoInventario
        public int cantidad_producto_2;
        public int id_producto_3;
        public int tipo_producto_3; //1 = SlotInventario, 2 = ObjetoInventario
        public int cantidad_producto_3;
        public bool disponible;//Si la oferta se puede mostrar dependiendo de los días y existencias
        public string id_google_store_precio_anterior;


        public DatosOferta()
        {
        }
    }
}
