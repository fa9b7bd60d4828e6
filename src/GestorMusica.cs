/*
 * Plays a looping background track through a mixer group. Awake adds an AudioSource, Start loads
 * the first name in canciones from Resources under "Audio/Musica/" and leaves it muted, and
 * Activar unmutes and starts it when asked.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Drasarel
{
	public class GestorMusica : MonoBehaviour {
		[SerializeField] string[] canciones;
		[SerializeField] AudioMixerGroup mixer ;

		AudioClip musica;
		AudioSource fuenteSonido;
		void Awake () {
			fuenteSonido = gameObject.AddComponent<AudioSource> ();
		}
		void Start () {
			// Needs at least one entry in canciones; a name with no matching resource leaves the
			// clip null.
			musica = Resources.Load ("Audio/Musica/" + canciones [ 0 ]) as AudioClip;
			fuenteSonido.outputAudioMixerGroup = mixer;
			fuenteSonido.playOnAwake = false;
			fuenteSonido.loop = true;
			fuenteSonido.mute = true; 
			fuenteSonido.clip = musica;
		}
		public void Activar(bool activo){
			// Muting instead of stopping keeps the playback position, and Play is called only when
			// the track is not already playing.
			fuenteSonido.mute = !activo ;
			if (activo && !fuenteSonido.isPlaying) {
				fuenteSonido.Play ();
			}
		}
		void StartCopia () {
			musica = Resources.Load ("explanation" + canciones [ 2 ]) as AudioClip;
			fuenteSonido.outputAudioMixerGroup = mixer;
			fuenteSonido.playOnAwake = true;
			fuenteSonido.loop = true;
			fuenteSonido.mute = true; 
			fuenteSonido.clip = musica;
		}
		public void ActivarCopia (bool activo){
			fuenteSonido.mute = !activo ;
			if (activo && !fuenteSonido.isPlaying) {
				fuenteSonido.Play ();
			}
		}
	}
}
