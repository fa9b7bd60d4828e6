using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda el registro de las reglas de monetización.
    /// </summary>
    public class ReglaMonetizacion
    {

        #region Propiedades

        /// <summary>
        /// No existe regla de monetización.
        /// </summary>
        public const int NO_REGLA = 0;

        /// <summary>
        /// Existen una oferta del producto completo.
        /// </summary>
        public const int OFERTA_GENERAL = 1;

        /// <summary>
        /// Existe una oferta de equipaciones.
        /// </summary>
        public const int OFERTA_EQUIPACION = 5;

        /// <summary>
        /// Existe una oferta de formaciones.
        /// </summary>
        public const int OFERTA_FORMACION = 8;

        /// <summary>
        /// Se ha desbloqueado la mejora de nivel 1 de equipaciones.
        /// </summary>
        public const int MEJORA_EQUIPACION_1 = 16;

        /// <summary>
        /// Se ha desbloqueado la mejora de nivel 2 de equipaciones.
        /// </summary>
        public const int MEJORA_EQUIPACION_2 = 17;

        /// <summary>
        /// Se ha desbloqueado la mejora de nivel 3 de equipaciones.
        /// </summary>
        public const int MEJORA_EQUIPACION_3 = 18;

        /// <summary>
        /// Se ha desbloqueado la mejora de nivel 4 de equipaciones.
        /// </summary>
        public const int MEJORA_EQUIPACION_4 = 19;

        #endregion Propiedades
    }

    #endregion Class
}
