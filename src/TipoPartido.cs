using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de partidos que existen en el juego.
    /// </summary>
    public class TipoPartido
    {

        #region Propiedades

        /// <summary>
        /// Partido vacío.
        /// </summary>
        public const int NINGUNO = 0;

        /// <summary>
        /// Partido de entrenamiento.
        /// </summary>
        public const int ENTRENAMIENTO = 1;

        /// <summary>
        /// Partido del reto diario.
        /// </summary>
        public const int RETO = 2;

        /// <summary>
        /// Partido contra un bot en cuartos o semifinal.
        /// </summary>
        public const int CONTRA_BOT = 3;

        /// <summary>
        /// Partido de competición oficial.
        /// </summary>
        public const int COMPETICION = 4;

        /// <summary>
        /// Partido del tutorial inicial.
        /// </summary>
        public const int FTUE = 5;

        #endregion Propiedades
    }
    #endregion
}
