/*
 * Plain data record holding an id, a name, a start day, an end day and a year.
 */
using UnityEngine;
using Firebase.Database;

namespace Drasarel
{
    public class DatosJornada
    {
        public int id;
        public string nombre;
        public int dia_inicio;
        public int dia_final;
        public int ano;

        public DatosJornada()
        {
        }
    }
}
