/*
 * Match audio on two AudioSources added to this object: one loops the crowd ambience and also
 * plays one-shot goal, whistle and collision sounds, and the other plays the turn clock. Awake
 * creates the sources, Start loads the ambient clip and sets both up muted, and Activar unmutes
 * them and starts the loop. Because the effects play through the ambient source, muting it
 * silences them as well.
 */
using UnityEngine;
using UnityEngine.Audio;
namespace Drasarel
{
    public class GestorAmbientePartido : MonoBehaviour
    {

        [SerializeField]
        AudioClip gol_ambiente, gol_comentarista, pitido_inicial_partido, pitido_gol_nulo, pitido_final_partido, golpe_entre_chapas, golpe_chapa_contra_limites, golpe_chapa_contra_porteria, golpe_chapa_contra_balon, reloj_turno;

        /// <summary>
        /// Only the first entry is read, as a clip name under Audio/AmbientePartido in a Resources
        /// folder; an empty array makes Start throw.
        /// </summary>
        [SerializeField]
        string[] ambientepartido;
        [SerializeField]
        AudioMixerGroup mixer;
        AudioClip playSound;
        AudioSource ambiente_partido, muestras;

        /// <summary>
        /// Created in Awake so the sources exist before Start or any outside call touches them.
        /// </summary>
        void Awake()
        {
            ambiente_partido = gameObject.AddComponent<AudioSource>();
            muestras = gameObject.AddComponent<AudioSource>();
        }
        void Start()
        {
            // If no clip exists at that path, or the asset there is not an AudioClip, playSound is
            // null and the loop plays nothing.
            playSound = Resources.Load("Audio/AmbientePartido/" + ambientepartido[0]) as AudioClip;
            ambiente_partido.outputAudioMixerGroup = mixer;
            ambiente_partido.playOnAwake = false;
            ambiente_partido.loop = true;
            // Both sources start muted, so nothing is heard until Activar(true) is called.
            ambiente_partido.mute = true;
            ambiente_partido.clip = playSound;
            muestras.outputAudioMixerGroup = mixer;
            muestras.playOnAwake = false;
            muestras.loop = false;
            muestras.mute = true;
            // The clock source holds this one clip, so PlayRelojTurno and StopRelojTurno only
            // start and stop it.
            muestras.clip = reloj_turno;
        }
        /// <summary>
        /// Sets mute on both sources from estado and calls Play only when enabling while the loop
        /// is stopped; disabling mutes without stopping, so the loop keeps advancing silently.
        /// </summary>
        public void Activar(bool estado)
        {
            ambiente_partido.mute = !estado;
            muestras.mute = !estado;
            if (estado && !ambiente_partido.isPlaying)
            {
                ambiente_partido.Play();
            }

        }
        public void SonidoGolAmbiente()
        {
            // A volume scale of 1 uses the source's full volume; the one-shot mixes over the
            // looping clip instead of replacing it.
            ambiente_partido.PlayOneShot(gol_ambiente, 1);
        }
        public void SonidoGolComentarista()
        {
            ambiente_partido.PlayOneShot(gol_comentarista, 1);
        }
        public void SonidoPitidoInicioPartido()
        {
            ambiente_partido.PlayOneShot(pitido_inicial_partido, 1);
        }
        public void SonidoPitidoGolNulo()
        {
            ambiente_partido.PlayOneShot(pitido_gol_nulo, 1);
        }
        public void SonidoPitidoFinalPartido()
        {
            ambiente_partido.PlayOneShot(pitido_final_partido, 1);
        }
        public void GolpeEntreChapas()
        {
            ambiente_partido.PlayOneShot(golpe_entre_chapas, 1);
        }
        public void GolpeChapaContraLimites()
        {
            ambiente_partido.PlayOneShot(golpe_chapa_contra_limites, 1);
        }
        public void GolpeChapaContraPorteria()
        {
            ambiente_partido.PlayOneShot(golpe_chapa_contra_porteria, 1);
        }
        public void GolpeChapaContraBalon()
        {
            ambiente_partido.PlayOneShot(golpe_chapa_contra_balon, 1);
        }
        public void PlayRelojTurno()
        {
            // Play restarts the clock clip from the beginning even if it is already sounding.
            muestras.Play();
        }
        public void StopRelojTurno()
        {
            muestras.Stop();
        }
        /// <summary>
        /// Adds a new pair of sources and repoints both fields; called after Awake, it leaves the
        /// earlier pair on the object.
        /// </summary>
        private void CrearFuentesAudio()
        {
            ambiente_partido = gameObject.AddComponent<AudioSource>();
            muestras = gameObject.AddComponent<AudioSource>();
        }
        /// <summary>
        /// Like the Start setup, but it loads the ambient clip from another Resources path, leaves
        /// the ambient source unmuted and sets playOnAwake on both.
        /// </summary>
        void ConfigurarFuentesAudio()
        {
            playSound = Resources.Load("heading" + ambientepartido[0]) as AudioClip;
            ambiente_partido.outputAudioMixerGroup = mixer;
            ambiente_partido.playOnAwake = true;
            ambiente_partido.loop = true;
            ambiente_partido.mute = false;
            ambiente_partido.clip = playSound;
            muestras.outputAudioMixerGroup = mixer;
            muestras.playOnAwake = true;
            muestras.loop = false;
            muestras.mute = true;
            muestras.clip = reloj_turno;
        }

        /// <summary>
        /// Same behaviour as Activar; each ternary only negates estado.
        /// </summary>
        public void ActivarFuentes(bool estado)
        {
            ambiente_partido.mute = estado == true ? false : true; ;
            muestras.mute = estado == true ? false : true; ;
            if (estado && !ambiente_partido.isPlaying)
            {
                ambiente_partido.Play();
            }
        }
    }
}
