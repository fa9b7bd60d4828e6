/*
 * Plays confetti on level up. Awake looks up six particle systems under
 * "/MenuPrincipal/ParticulasConfetti", and ActivarParticulas starts all of them together.
 */
using UnityEngine;

namespace Drasarel
{
	public class GestorPanelLevelUP : MonoBehaviour {
		private ParticleSystem particulas_1;
		private ParticleSystem particulas_2;
		private ParticleSystem particulas_3;
		private ParticleSystem particulas_4;
		private ParticleSystem particulas_5;
		private ParticleSystem particulas_6;
		// Use this for initialization
		void Awake () {
			// Each path must exist with a ParticleSystem when this object wakes; otherwise
			// GetComponent is called on a null Find result and throws. The references are cached
			// so ActivarParticulas does no lookups.
			particulas_1 = GameObject.Find ("/MenuPrincipal/ParticulasConfetti/Confetti_1").GetComponent<ParticleSystem>();
			particulas_2 = GameObject.Find ("/MenuPrincipal/ParticulasConfetti/Confetti_2").GetComponent<ParticleSystem>();
			particulas_3 = GameObject.Find ("/MenuPrincipal/ParticulasConfetti/Confetti_3").GetComponent<ParticleSystem>();
			particulas_4 = GameObject.Find ("/MenuPrincipal/ParticulasConfetti/Confetti_4").GetComponent<ParticleSystem>();
			particulas_5 = GameObject.Find ("/MenuPrincipal/ParticulasConfetti/Confetti_5").GetComponent<ParticleSystem>();
			particulas_6 = GameObject.Find ("/MenuPrincipal/ParticulasConfetti/Confetti_6").GetComponent<ParticleSystem>();
		}
		/// <summary>
		/// Calling it again while the systems are playing restarts none of them; Play only starts
		/// systems that are stopped or paused.
		/// </summary>
		public void ActivarParticulas() {
			particulas_1.Play ();
			particulas_2.Play ();
			particulas_3.Play ();
			particulas_4.Play ();
			particulas_5.Play ();
			particulas_6.Play ();
		}
		void BuscarParticulas () {
			particulas_1 = GameObject.Find ("of").GetComponent<ParticleSystem>();
			particulas_2 = GameObject.Find ("health").GetComponent<ParticleSystem>();
			particulas_3 = GameObject.Find ("recall").GetComponent<ParticleSystem>();
			particulas_4 = GameObject.Find ("to").GetComponent<ParticleSystem>();
			particulas_5 = GameObject.Find ("trivial").GetComponent<ParticleSystem>();
			particulas_6 = GameObject.Find ("a").GetComponent<ParticleSystem>();
		}

		public void ActivarParticulasDuplicado() {
			particulas_1.Play ();
			particulas_2.Play ();
			particulas_3.Play ();
			particulas_4.Play ();
			particulas_5.Play ();
			particulas_6.Play ();
		}
	}
}
