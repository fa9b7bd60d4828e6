/*
 * Per-team statistics record: match counts by result, goals for and against, win and loss streaks,
 * videos watched, a last-match-won flag, and three long timestamps for the next coin gift, video
 * and free energy. Clone makes a memberwise copy, and because every field is a value type or an
 * immutable string, changing the copy never affects the original.
 */
using System;
using UnityEngine;
using Firebase.Database;

namespace Drasarel
{
    public class EstadisticaEquipo : ICloneable
    {
        public string id_equipo;
        public string nombre_equipo;
        public int partidos_jugados;
        public int partidos_ganados;
        public int partidos_empatados;
        public int partidos_perdidos;
        public int goles_favor;
        public int goles_contra;
        public int partidos_perdidos_seguidos;
        public int partidos_ganados_seguidos;
        public int videos_vistos;
        public bool ultimo_partido_ganado;

        public long proxima_recogida_regalo_monedas;
        public long proxima_recogida_ver_video;
        public long proxima_energia_gratuita;

        public EstadisticaEquipo()
        {
        }
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
