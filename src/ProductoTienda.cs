using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los datos importantes de un producto de la tienda.
    /// </summary>
    public class ProductoTienda
    {

        #region Propiedades

        /// <summary>
        /// Identificador del producto en la codificación interna.
        /// </summary>
        public int id;

        /// <summary>
        /// Tipo del producto.
        /// </summary>
        public int tipo_producto;

        /// <summary>
        /// Cantidad del producto cuando se compra.
        /// </summary>
        public int cantidad_producto;

        /// <summary>
        /// Identificador del producto.
        /// </summary>
        public int id_producto;

        /// <summary>
        /// Tipo de gema.
        /// </summary>
        public int tipo_divisa;

        /// <summary>
        /// Cantidad de gemas del producto.
        /// </summary>
        public float cantidad_divisa;

        /// <summary>
        /// Ahorro de gemas cuando se compra un paquete.
        /// </summary>
        public int ahorro;

        /// <summary>
        /// Identificador del producto en Google Play.
        /// </summary>
        public string id_google_store;

        /// <summary>
        /// Booleano para indicar si está disponible o no.
        /// </summary>
        public bool disponible;

        #endregion Propiedades
    }

    #endregion Class
}
