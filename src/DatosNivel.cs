/*
 * Plain data record for one level: its number, XP needed for the next, and a banknote reward.
 */
using Firebase.Database;
using UnityEngine;

namespace Drasarel
{
    public class DatosNivel
    {
        public int nivel;
        public int xp_siguiente_nivel;
        public int cantidad_billetes_premio;
        public DatosNivel()
        {
        }
    }
}
