/*
 * Spawns the serialized effect prefab where an object tagged J hits this object, and removes each
 * spawned copy three seconds later.
 */
using UnityEngine;

namespace Drasarel
{
    public class EfectosPorteria : MonoBehaviour
    {
        [SerializeField]
        GameObject efecto_visual;

        void OnCollisionEnter(Collision col)
        {
            if (col.gameObject.CompareTag("J"))
            {
                // The clone is placed at the first contact point with no rotation and no parent,
                // so it stays put if this object moves.
                GameObject clon_efecto_visual = GameObject.Instantiate(efecto_visual, col.contacts[0].point, Quaternion.identity);
                GameObject.Destroy(clon_efecto_visual, 3);
            }
        }
        /// <summary>
        /// Same spawn pattern for objects tagged Mount, but it reads the ninth contact point, so
        /// the collision must report at least nine contacts, and the copy lives well under a
        /// second.
        /// </summary>
        void EfectoColisionVariante(Collision col)
        {
            if (col.gameObject.CompareTag("Mount"))
            {
                GameObject clon_efecto_visual = GameObject.Instantiate(efecto_visual, col.contacts[8].point, Quaternion.identity);
                GameObject.Destroy(clon_efecto_visual, 0.39036414f);
            }

        }

    }
}
