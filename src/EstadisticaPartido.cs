/*
 * Running tally for one match, covering goals each way, the opponent's kit, ability uses on both
 * sides and moves.
 */
using UnityEngine;
namespace Drasarel
{
    public class EstadisticaPartido
    {
        public int goles_contra;
        public int goles_favor;
        public int id_equipacion_usada_contrario;
        public int habilidad_bombeo_usadas;
        public int habilidad_bombeo_usadas_contrario;
        public int movimientos;
        public EstadisticaPartido()
        {
        }

        /// <summary>
        /// A local goal counts into goles_favor.
        /// </summary>
        public void UpGolesLocales()
        {
            goles_favor++;
        }

        /// <summary>
        /// A visitor goal counts into goles_contra, the same field DameGolesVisitantes returns.
        /// </summary>
        public void UpGolesVisitante()
        {
            goles_contra++;
        }

        public int DameGolesVisitantes()
        {
            return goles_contra;
        }
    }
}
