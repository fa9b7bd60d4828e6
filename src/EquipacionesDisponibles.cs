/*
 * Component exposing an array of kit ids, filled in the Inspector because it is public.
 */
using UnityEngine;
namespace Drasarel
{
    public class EquipacionesDisponibles : MonoBehaviour
    {
        public int[] id_equipaciones;
    }
}
