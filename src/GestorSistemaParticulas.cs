using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que implementa la gestión del sistema de partículas que representa el humo que se queda
    /// en la fuente por donde ha pasado la bola.
    /// </summary>
    public class GestorSistemaParticulas : MonoBehaviour
    {

        #region Propiedades

        /// <summary>
        /// GameObject que representa la fuente por donde ha pasado la bola.
        /// </summary>
        public GameObject fuente;

        /// <summary>
        /// Sistema de partículas que representa el humo que se transmite desde la fuente.
        /// </summary>
        public ParticleSystem particulas;

        #endregion Propiedades

        #region Métodos Publicos

        /// <summary>
        /// Método que lanza el sistema de partículas en la posición de la fuente.
        /// </summary>
        public void Play()
        {
            // The system is moved to the source's current position on every call, so one particle
            // system can serve any source assigned through Fuente; fuente must be set first or
            // this throws.
            this.particulas.transform.position = this.fuente.transform.position;
            this.particulas.Play();
        }

        /// <summary>
        /// Método que asigna a la variable privada fuente, la fuente por donde transcurre la bola.
        /// </summary>
        /// <param name="fuente">La fuente por donde transcurre la bola.</param>
        public void Fuente(GameObject fuente)
        {
            // Only stores the reference; the particles stay where they are until Play runs.
            this.fuente = fuente;
        }

        /// <summary>
        /// Método que lanza el sistema de partículas en la posición de la fuente.
        /// </summary>
        public void PlayDuplicado()
        {
            // Same steps as Play: position first, then Play, so the smoke starts at the source
            // rather than at the previous spot.
            this.particulas.transform.position = this.fuente.transform.position;
            this.particulas.Play();
        }

        #endregion Métodos Públicos
    }

    #endregion Class
}
