using UnityEngine;
namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de mejora disponible en el juego.
    /// </summary>
    public class TipoMejora
    {

        #region Propiedades

        /// <summary>
        /// Tipo mejora fuerza.
        /// </summary>
        public const int FUERZA = 1;

        /// <summary>
        /// Tipo mejora de tiempo.
        /// </summary>
        public const int TIEMPO = 2;

        /// <summary>
        /// Tipo mejora punteria.
        /// </summary>
        public const int PUNTERIA = 3;

        #endregion Propiedades
    }

    #endregion Class
}
