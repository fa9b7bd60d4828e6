using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda el registro del tipo de cuenta del usuario que se desee sacar
    /// de la red social.
    /// </summary>
    public class TipoCuenta
    {

        #region Propiedades

        /// <summary>
        /// Cuenta de tipo invitado.
        /// </summary>
        public const int INVITADO = 1;

        /// <summary>
        /// Cuenta de tipo Drasarel.
        /// </summary>
        public const int DRASAREL = 2;

        /// <summary>
        /// Cuenta de tipo Facebook.
        /// </summary>
        public const int FACEBOOK = 3;

        #endregion Propiedades
    }

    #endregion Class
}
