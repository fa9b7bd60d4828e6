using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los identificadores importantes de un producto.
    /// </summary>
    public class Producto
    {

        #region Propiedades

        /// <summary>
        /// Identificador 1 del producto.
        /// </summary>
        public int id;

        /// <summary>
        /// Tipo del producto.
        /// </summary>
        public int tipo_producto;

        /// <summary>
        /// Cantidad de gemas necesaria para comprar el producto.
        /// </summary>
        public int cantidad_divisa;

        /// <summary>
        /// Tipo de gemas.
        /// </summary>
        public int tipo_divisa;

        /// <summary>
        /// Precio del producto.
        /// </summary>
        public float precio;

        /// <summary>
        /// Identificador 2 del producto.
        /// </summary>
        public int id_producto;

        /// <summary>
        /// Datos de la equipación.
        /// </summary>
        public DatosEquipacion datos_equipacion;

        /// <summary>
        /// Datos de la formación.
        /// </summary>
        public DatosFormacion datos_formacion;

        /// <summary>
        /// Datos de la bebida.
        /// </summary>
        public DatosBebida datos_bebida;

        #endregion Propiedades
    }

    #endregion Class
}
