/*
 * Plays the game's interface and event sound effects through one AudioSource that the component
 * adds to its own GameObject. Each clip is assigned in the Inspector, and each public method plays
 * one of them. Most methods use PlayOneShot, so overlapping effects do not cut each other off. The
 * source starts muted, so nothing is heard until Activar(true) is called. The roulette sound is
 * the exception: it loops through Play and ends only with AudioFXStopSonidos.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Drasarel
{
  public class GestorEfectosSonidos : MonoBehaviour
  {
    [SerializeField] private AudioMixerGroup mixer;

    [SerializeField] private AudioClip menu_tick;
    [SerializeField] private AudioClip efecto_versus;
    [SerializeField] private AudioClip efecto_versus_golpe;
    [SerializeField] private AudioClip efecto_panel_abrir;
    [SerializeField] private AudioClip efecto_panel_cerrar;
    [SerializeField] private AudioClip boton_principal;
    [SerializeField] private AudioClip boton_secundario;
    [SerializeField] private AudioClip boton_aceptar;
    [SerializeField] private AudioClip boton_cancelar;
    [SerializeField] private AudioClip alerta;
    [SerializeField] private AudioClip divisas;
    [SerializeField] private AudioClip ruleta;
    [SerializeField] private AudioClip ruleta_final;
    [SerializeField] private AudioClip burbujas;
    [SerializeField] private AudioClip trompetas;
    [SerializeField] private AudioClip emoticonos;
    [SerializeField] private AudioClip caja_registradora;

    /// <summary>
    /// The only AudioSource used for every effect, so muting it silences all of them at once.
    /// </summary>
    AudioSource effectsSource = null;

    void Awake()
    {
      // Created in Awake so the source exists before any Start method or later call reaches it.
      effectsSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
      // Start runs after Awake and forces mute to true, so an Activar(true) made before this point
      // is overwritten and the effects stay silent.
      effectsSource.outputAudioMixerGroup = mixer;
      effectsSource.playOnAwake = false;
      effectsSource.loop = false;
      effectsSource.mute = true;
    }

    public void Activar(bool activa)
    {
      // Mute also applies to clips already playing and to later PlayOneShot calls, since they all
      // go through this one source.
      effectsSource.mute = !activa;
    }

    public void AudioFXTick()
    {
      effectsSource.PlayOneShot(menu_tick, 1.0f);
    }

    public void AudioFXEfectoVersus()
    {
      effectsSource.PlayOneShot(efecto_versus, 1.0f);
    }

    public void AudioFXEfectoVersusGolpe()
    {
      effectsSource.PlayOneShot(efecto_versus_golpe, 1.0f);
    }

    public void AudioFXEfectoPanelAbrir()
    {
      effectsSource.PlayOneShot(efecto_panel_abrir, 1.0f);
    }

    public void AudioFXEfectoPanelCerrar()
    {
      effectsSource.PlayOneShot(efecto_panel_cerrar, 1.0f);
    }

    public void AudioFXBotonPrincipal()
    {
      effectsSource.PlayOneShot(boton_principal, 1.0f);
    }

    public void AudioFXBotonSecundario()
    {
      effectsSource.PlayOneShot(boton_secundario, 1.0f);
    }

    public void AudioFXBotonAceptar()
    {
      effectsSource.PlayOneShot(boton_aceptar, 1.0f);
    }

    public void AudioFXBotonCancelar()
    {
      effectsSource.PlayOneShot(boton_cancelar, 1.0f);
    }

    public void AudioFXAlerta()
    {
      // The alert plays at half the volume scale used by the other effects (0.5 instead of 1.0).
      effectsSource.PlayOneShot(alerta, 0.5f);
    }

    public void AudioFXDivisas()
    {
      effectsSource.PlayOneShot(divisas, 1.0f);
    }

    public void AudioFXRuletaPlay()
    {
      // Unlike the one-shot effects, the roulette takes the source's main clip slot and repeats
      // until stopped.
      effectsSource.clip = ruleta;
      // loop stays true after this call, but PlayOneShot does not loop, so the other effects still
      // play once.
      effectsSource.loop = true;
      effectsSource.Play();
    }

    public void AudioFXStopSonidos()
    {
      // Stop ends the looping roulette clip started with Play.
      effectsSource.Stop();
    }

    public void AudioFXRuletaFinal()
    {
      effectsSource.PlayOneShot(ruleta_final, 1.0f);
    }

    public void AudioFXBurbujas()
    {
      effectsSource.PlayOneShot(burbujas, 1.0f);
    }

    public void AudioFXTrompetas()
    {
      effectsSource.PlayOneShot(trompetas, 1.0f);
    }

    public void AudioFXEmoticonos()
    {
      effectsSource.PlayOneShot(emoticonos, 1.0f);
    }

    public void AudioFXCajaRegistradora()
    {
      effectsSource.PlayOneShot(caja_registradora, 1.0f);
    }

    public void AudioFXRuletaPlayDuplicado()
    {
      effectsSource.clip = ruleta;
      effectsSource.loop = true;
      effectsSource.Play();
    }
  }
}
