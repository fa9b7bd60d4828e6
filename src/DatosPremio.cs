using UnityEngine;
using Firebase.Database;

namespace Drasarel
{
    /// <summary>
    /// Prize record. The three amounts belong to one category, and tipo_divisa 0 means the currency
    /// is decided by criteria.
    /// </summary>
    public class DatosPremio
    {
        public int id;
        public int id_categoria;//1 = Torneo Campeón, 2 = Torneo Subcampeón, 3 = Tercer lugar, 4 = Goleador torneo, 5 = Premio por haber participado
        public int tipo_divisa;//0 = Por criterios, 1 = monedas, 2 = billetes
        public int cantidad_divisa_premio_1;
        public int cantidad_divisa_premio_2;
        public int cantidad_divisa_premio_3;
        public DatosPremio()
        {
        }
    }
}
