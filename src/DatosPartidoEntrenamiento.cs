/*
 * Plain data record pairing local and visitor values for one match: kit and formation ids, plus
 * time, strength and aim figures for each side.
 */
using UnityEngine;
namespace Drasarel
{
    public class DatosPartidoEntrenamiento
    {
        public int id_equipacion_local;
        public int id_equipacion_visitante;
        public int id_formacion_local;
        public int id_formacion_visitante;
        public int tiempo_local;
        public int tiempo_visitante;
        public int fuerza_local;
        public int fuerza_visitante;
        public int punteria_local;
        public int punteria_visitante;
        public DatosPartidoEntrenamiento()
        {
        }
    }
}
