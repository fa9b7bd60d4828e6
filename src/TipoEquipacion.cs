using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de equipaciones.
    /// </summary>
    public class TipoEquipacion
    {

        #region Propiedades

        /// <summary>
        /// Tipo de equipación básica.
        /// </summary>
        public const int BASICA = 1;

        /// <summary>
        /// Tipo de equipación especial.
        /// </summary>
        public const int ESPECIALES = 2;

        /// <summary>
        /// Tipo de equipación de los países.
        /// </summary>
        public const int PAISES = 3;

        /// <summary>
        /// Tipo de equipación de los clubes.
        /// </summary>
        public const int CLUBS = 4;

        #endregion Propiedades
    }

    #endregion Class
}
