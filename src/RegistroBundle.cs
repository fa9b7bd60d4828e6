using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda el registro de un Bundle.
    /// </summary>
    public class RegistroBundle
    {

        #region Propiedades

        /// <summary>
        /// Identificador del bundle.
        /// </summary>
        public int id;

        /// <summary>
        /// Tipo del bundle.
        /// </summary>
        public int tipo;

        /// <summary>
        /// Versión.
        /// </summary>
        public int version;

        /// <summary>
        /// Ruta para descargarse el bundle.
        /// </summary>
        public string url;

        /// <summary>
        /// Nombre del bundle.
        /// </summary>
        public string nombre;

        #endregion Propiedades
    }

    #endregion Class
}
