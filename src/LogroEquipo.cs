using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los identificadores importantes de un logro que haya conseguido el equipo.
    /// </summary>
    public class LogroEquipo
    {

        #region Propiedades

        /// <summary>
        /// Identificador de la jornada.
        /// </summary>
        public int id_jornada;

        /// <summary>
        /// Identificador de la categoría de la jornada.
        /// </summary>
        public int id_categoria;

        /// <summary>
        /// Puesto conseguido.
        /// </summary>
        public int puesto;

        /// <summary>
        /// Puntuación del equipo.
        /// </summary>
        public int puntuacion;

        /// <summary>
        /// Identificador del equipo que ha conseguido el logro.
        /// </summary>
        public string id_equipo;

        /// <summary>
        /// Año en el que se produjo la jornada.
        /// </summary>
        public int ano_jornada;

        /// <summary>
        /// Cantidad de gemas que ha recibido el jugador.
        /// </summary>
        public int cantidad_divisa;

        /// <summary>
        /// Tipo de de gemas recibida.
        /// </summary>
        public int tipo_divisa;

        /// <summary>
        /// Nombre del equipo.
        /// </summary>
        public string nombre_equipo;

        /// <summary>
        /// Nombre de la jornada.
        /// </summary>
        public string nombre_jornada;

        #endregion Propiedades
    }

    #endregion Class
}
