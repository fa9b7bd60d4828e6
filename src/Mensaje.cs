using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda el texto y la fecha del mensaje recibido por parte del programa de soporte.
    /// </summary>
    public class Mensaje
    {

        #region Propiedades

        /// <summary>
        /// Texto del mensaje.
        /// </summary>
        public string texto;

        /// <summary>
        /// Fecha del texto.
        /// </summary>
        public string fecha;

        #endregion Propiedades
    }

    #endregion Class
}
