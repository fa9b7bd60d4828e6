using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda el contenido mínimo de un producto comprado.
    /// </summary>
    public class ProductoComprado
    {

        #region Propiedades

        /// <summary>
        /// Precio del producto comprado.
        /// </summary>
        public float precio;

        /// <summary>
        /// Tipo de gemas.
        /// </summary>
        public int tipo_divisa;

        /// <summary>
        /// Cantidad de gemas necesaria para realizar la compra.
        /// </summary>
        public int cantidad_divisa;

        /// <summary>
        /// Identificador del producto.
        /// </summary>
        public int id_producto;

        /// <summary>
        /// Tipo del producto.
        /// </summary>
        public int tipo_producto;

        /// <summary>
        /// Identificador de la oferta.
        /// </summary>
        public int id_oferta;

        /// <summary>
        /// Nombre del producto.
        /// </summary>
        public string nombre;

        /// <summary>
        /// Identificador de la tienda.
        /// </summary>
        public int id_tienda;

        #endregion Propiedades
    }

    #endregion Class
}
