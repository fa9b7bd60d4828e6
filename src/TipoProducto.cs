using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de productos de los que se dispone en el juego.
    /// </summary>
    public class TipoProducto
    {

        #region Propiedades

        /// <summary>
        /// Tipo de producto formaciones.
        /// </summary>
        public const int FORMACION = 1;

        /// <summary>
        /// Tipo de producto equipaciones.
        /// </summary>
        public const int EQUIPACION = 2;

        /// <summary>
        /// Tipo de producto gemas de moneda.
        /// </summary>
        public const int MONEDAS = 3;

        /// <summary>
        /// Tipo de producto gemas de billete.
        /// </summary>
        public const int BILLETES = 4;

        /// <summary>
        /// Tipo de producto bebida.
        /// </summary>
        public const int BEBIDA = 5;

        /// <summary>
        /// Tipo de producto habilidades.
        /// </summary>
        public const int HABILIDAD = 6;

        /// <summary>
        /// Tipo de producto mejoras.
        /// </summary>
        public const int MEJORAS = 7;

        /// <summary>
        /// Tipo de producto oferta.
        /// </summary>
        public const int OFERTA = 8;

        #endregion Propiedades
    }

    #endregion Class
}
