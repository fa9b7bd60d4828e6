using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de pantallas que existen en el juego.
    /// </summary>
    public class TipoPantallaDeltaDNA
    {

        #region Propiedades

        /// <summary>
        /// Pantalla del Menú principal.
        /// </summary>
        public const string PANTALLA_MENU_PRINCIPAL = "menu_principal";

        /// <summary>
        /// Pantalla de tienda general.
        /// </summary>
        public const string PANTALLA_TIENDA_GENERAL = "tienda_general";

        /// <summary>
        /// Pantalla de tienda de energía.
        /// </summary>
        public const string PANTALLA_TIENDA_ENERGIA = "tienda_energia";

        /// <summary>
        /// Pantalla de tienda de oro.
        /// </summary>
        public const string PANTALLA_TIENDA_ORO = "tienda_oro";

        /// <summary>
        /// Pantalla de tienda de gemas de billete.
        /// </summary>
        public const string PANTALLA_TIENDA_BILLETES = "tienda_billetes";

        /// <summary>
        /// Pantalla de inventario.
        /// </summary>
        public const string PANTALLA_INVENTARIO = "inventario";

        /// <summary>
        /// Pantalla de los partidos.
        /// </summary>
        public const string PANTALLA_PARTIDO = "partido";

        /// <summary>
        /// Pantalla de la clasificación.
        /// </summary>
        public const string PANTALLA_CLASIFICACION = "clasificacion";

        /// <summary>
        /// Pantalla de las ofertas.
        /// </summary>
        public const string PANTALLA_OFERTAS = "ofertas";

        /// <summary>
        /// Pantalla de los regalos.
        /// </summary>
        public const string PANTALLA_REGALOS = "regalos";

        /// <summary>
        /// Pantalla de los logros.
        /// </summary>
        public const string PANTALLA_LOGROS = "logros";

        /// <summary>
        /// Pantalla de las estadísticas.
        /// </summary>
        public const string PANTALLA_ESTADISTICAS = "estadisticas";

        #endregion Propiedades
    }

    #endregion Class
}
