using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda el contenido esencial de un nivel de mejora.
    /// </summary>
    public class NivelMejora
    {

        #region Propiedades

        /// <summary>
        /// Número del nivel de mejora.
        /// </summary>
        public int nivel;

        /// <summary>
        /// Goles necesario para activar el nivel de mejora.
        /// </summary>
        public int goles_necesarios;

        /// <summary>
        /// Tipo de mejora del nivel.
        /// </summary>
        public string tipo_mejora;

        /// <summary>
        /// Tipo de gemas.
        /// </summary>
        public int tipo_divisa;

        /// <summary>
        /// Cantidad de gemas necesarias para activar el nivel.
        /// </summary>
        public int cantidad_divisa;

        #endregion Propiedades
    }

    #endregion Class
}
