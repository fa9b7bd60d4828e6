using UnityEngine;
namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de habilidades disponibles.
    /// </summary>
    public class TipoHabilidad
    {

        #region Propiedades

        /// <summary>
        /// Tipo habilidad bombear.
        /// </summary>
        public const int BOMBEAR = 1;

        /// <summary>
        /// Tipo de habilidad tiro curvo.
        /// </summary>
        public const int TIRO_CURVO = 2;

        #endregion Propiedades
    }

    #endregion Class
}
