using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de bebida.
    /// </summary>
    public class TipoBebida
    {

        #region Propiedades

        /// <summary>
        /// Tipo de bebida lata de 33 centilitros.
        /// </summary>
        public const int LATA33CL = 1;

        /// <summary>
        /// Tipo de bebida  de 1 litro.
        /// </summary>
        public const int BOTELLA1L = 2;

        /// <summary>
        /// Tipo de bebida de suscripción.
        /// </summary>
        public const int SUSCRIPCION = 3;

        #endregion Propiedades
    }

    #endregion Class
}
