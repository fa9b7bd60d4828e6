using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que guarda los tipos de Bundles que existen.
    /// </summary>
    public class TipoBundle
    {

        #region Propiedades

        /// <summary>
        /// Bundle de sprites de equipaciones.
        /// </summary>
        public const int SPRITES_EQUIPACIONES = 1;

        /// <summary>
        /// Bundle de sprites de formaciones.
        /// </summary>
        public const int SPRITES_FORMACIONES = 2;

        /// <summary>
        /// Bundle de texturas de equipaciones.
        /// </summary>
        public const int TEXTURAS_EQUIPACIONES = 3;

        /// <summary>
        /// Bundle de sprites de ofertas.
        /// </summary>
        public const int OFERTAS = 4;

        /// <summary>
        /// Bundle de sprites de bebidas.
        /// </summary>
        public const int SPRITES_BEBIDAS = 5;

        /// <summary>
        /// Bundle de sprites de competiciones.
        /// </summary>
        public const int SPRITES_COMPETICIONES = 6;

        /// <summary>
        /// Bundle de texturas de campos.
        /// </summary>
        public const int TEXTURAS_CAMPOS = 7;

        /// <summary>
        /// Bundle de sprites de trofeos.
        /// </summary>
        public const int SPRITES_TROFEOS = 8;

        /// <summary>
        /// Bundle de sprites de divisas.
        /// </summary>
        public const int SPRITES_DIVISAS = 9;

        /// <summary>
        /// Bundle de sprites de habilidades.
        /// </summary>
        public const int SPRITES_HABILIDADES = 10;

        /// <summary>
        /// Bundle de ofertas extras.
        /// </summary>
        public const int OFERTAS_EXTRAS = 11;

        #endregion Propiedades
    }

    #endregion Class
}
