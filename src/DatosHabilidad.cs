/*
 * Plain data record for one ability: id, type code, sprite name, and a Spanish and English name
 * and description.
 */
using UnityEngine;
using Firebase.Database;

namespace Drasarel
{
    public class DatosHabilidad
    {
        public int id;
        public string nombre;
        public string nombre_ingles;
        public string descripcion;
        public string descripcion_ingles;
        public string nombre_sprite;
        public int tipo;

        public DatosHabilidad()
        {
        }
    }
}
