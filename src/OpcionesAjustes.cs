using UnityEngine;
namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que almacena los datos del objeto de vuelta de las opciones de ajustes.
    /// </summary>
    [System.Serializable]
    public class OpcionesAjustes
    {

        #region Propiedades

        /// <summary>
        /// Nivel del sonido de efectos.
        /// </summary>
        public float nivel_efectos;

        /// <summary>
        /// Indica si los efectos de sonido están activos o no.
        /// </summary>
        public bool efectos_activo = true;

        /// <summary>
        /// Indica si la música está activa o no.
        /// </summary>
        public bool musica_activo = true;

        /// <summary>
        /// Indica si el sonido ambiente del partido está activo o no.
        /// </summary>
        public bool ambiente_partido_activo = true;

        /// <summary>
        /// Nivel del sonido de música.
        /// </summary>
        public float nivel_musica = -5;

        /// <summary>
        /// Nivel del sonido ambiente del partido.
        /// </summary>
        public float nivel_ambiente_partido = -5;

        #endregion Propiedades
    }

    #endregion Class
}
