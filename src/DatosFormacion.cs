using UnityEngine;
using Firebase.Database;

namespace Drasarel
{
    /// <summary>
    /// Formation record read from the database; posiciones holds one Vector3 per disc, in placement
    /// order.
    /// </summary>
    public class DatosFormacion
    {
        public int id;
        public string nombre;
        public string descripcion;
        public string nombre_ingles;
        public string descripcion_ingles;
        public string nombre_sprite;
        public int tipo;
        public Vector3[] posiciones;//Codificación de posiciones: Posición1: x,y,z Posiciónn2: x,y,z Posición3: x,y,z ... 
        // Three origin rows of 11 caps and their working copies, which the tutorial match copies over.
        public int[] origen_chapa_n1 = new int[11];
        public int[] origen_chapa_n2 = new int[11];
        public int[] origen_chapa_n3 = new int[11];
        public int[] origen_chapa_n1_parcial = new int[11];
        public int[] origen_chapa_n2_parcial = new int[11];
        public int[] origen_chapa_n3_parcial = new int[11];

        public DatosFormacion()
        {
        }
    }
}
