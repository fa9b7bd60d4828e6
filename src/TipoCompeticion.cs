using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de competiciones para cambiar la dificultad de los oponentes.
    /// </summary>
    public class TipoCompeticion
    {

        #region Propiedades

        /// <summary>
        /// Ninguna competición.
        /// </summary>
        public const int ENTRENAMIENTO_O_RETO = 0;

        /// <summary>
        /// Fase Cardenal.
        /// </summary>
        public const int CARDENAL = 1;

        /// <summary>
        /// Fase Oso.
        /// </summary>
        public const int OSO = 2;

        /// <summary>
        /// Fase Toro.
        /// </summary>
        public const int TORO = 3;

        /// <summary>
        /// Fase Avispa.
        /// </summary>
        public const int AVISPA = 4;

        #endregion Propiedades
    }

    #endregion Class
}
