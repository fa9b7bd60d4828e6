using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de formaciones.
    /// </summary>
    public class TipoFormacion
    {
        #region Prpiedades

        /// <summary>
        /// Tipo de formaciones básicas.
        /// </summary>
        public const int BASICA = 1;

        /// <summary>
        /// Tipo de formaciones especiales.
        /// </summary>
        public const int ESPECIALES = 2;

        #endregion Prpiedades
    }

    #endregion Class
}
