using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de gemas disponibles en el juego.
    /// </summary>
    public class TipoDivisa
    {

        #region Propiedades

        /// <summary>
        /// Gema gratis.
        /// </summary>
        public const int GRATIS = 0;

        /// <summary>
        /// Gema monedas.
        /// </summary>
        public const int MONEDA = 1;

        /// <summary>
        /// Gema billetes.
        /// </summary>
        public const int BILLETE = 2;

        /// <summary>
        /// Divisa euro.
        /// </summary>
        public const int EURO = 3;

        #endregion Propiedades
    }

    #endregion Class
}
