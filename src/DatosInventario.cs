using System;
using UnityEngine;
using Firebase.Database;

namespace Drasarel
{
    /// <summary>
    /// Inventory entry for one team and product. Clone is shallow, which is enough because every
    /// field is a value type or an immutable string.
    /// </summary>
    public class DatosInventario : ICloneable
    {
        public int id;
        /// <summary>
        /// The key packs three parts split by '$', so none of the parts may contain that character.
        /// </summary>
        public string id_equipo; //Codificación id_equipo$id_producto$tipoproducto (Ejemplo: cketvoqieaey$1$2) tipo producto 1= SlotInventario, 2 = ObjetoInventario
        public int tipo_producto; //1 = slotinventario, 2=objetoinventario
        public int id_producto;
        public int cantidad_producto;
        public int fuerza;
        public int tiempo;
        public int punteria;
        public int goles_marcados;
        public int nivel_mejora;
        [System.NonSerialized] public int pos_lista; // posición en la lista cargada, no se guarda
        // Mejora de equipación que dan los productos de una oferta (los valores de TipoMejora).
        public const int TIPO_MEJORA_EQUIPACION_FUERZA = TipoMejora.FUERZA, TIPO_MEJORA_EQUIPACION_TIEMPO = TipoMejora.TIEMPO, TIPO_MEJORA_EQUIPACION_PUNTERIA = TipoMejora.PUNTERIA;
        public DatosInventario()
        {
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
