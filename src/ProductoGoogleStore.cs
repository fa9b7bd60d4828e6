using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda el contenido de un producto a incluir en Google Play.
    /// </summary>
    public class ProductoGoogleStore
    {

        #region Propiedades

        /// <summary>
        /// Tipo de gemas.
        /// </summary>
        public int tipo_divisa;

        /// <summary>
        /// Cantidad de gemas disponible.
        /// </summary>
        public float cantidad_divisa;

        /// <summary>
        /// Id del producto.
        /// </summary>
        public int id_producto;

        /// <summary>
        /// Tipo del producto.
        /// </summary>
        public int tipo_producto;

        ///<summary>
        /// Cantidad del producto.
        /// </summary>
        public int cantidad_producto;

        /// <summary>
        /// Booleano que indica si el producto es una oferta.
        /// </summary>
        public bool oferta;

        /// <summary>
        /// Nombre del producto.
        /// </summary>
        public string nombre;

        /// <summary>
        /// Identificador del producto en Google Play.
        /// </summary>
        public string id_google_store;

        #endregion Propiedades
    }

    #endregion Class
}
