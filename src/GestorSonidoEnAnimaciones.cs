using UnityEngine;

namespace Drasarel
{
    #region Class

    /// <summary>
    /// Clase que implementa metodos públicos que serán ejecutados en el momento que se produzca un evento
    /// en una animación que tengan un sonido asociado.
    /// </summary>
    public class GestorSonidoEnAnimaciones : MonoBehaviour
    {

        #region Propiedades

        /// <summary>
        /// Objeto que representa los efectos de sonidos que existen en el juego.
        /// </summary>
        private GestorEfectosSonidos efectos_sonidos;

        #endregion Propiedades

        #region Métodos privados

        /// <summary>
        /// Método que recupera el gestor de efectos de sonido del juego.
        /// </summary>
        private void Awake()
        {
            // Looked up by absolute scene path once in Awake; if that object is absent,
            // GetComponent is called on null and every hook below fails.
            this.efectos_sonidos = GameObject.Find("/App/GestorAudio/EfectosSonidos").GetComponent<GestorEfectosSonidos>();
        }

        #endregion Métodos privados

        #region Métodos públicos

        /// <summary>
        /// Método que lanza el efecto de sonido del tick de reloj.
        /// </summary>
        public void AudioFXTick()
        {
            this.efectos_sonidos.AudioFXTick();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido del evento de vs, que se lanza en la primera pantalla que se general para
        /// todas las competiciones.
        /// </summary>        
        public void AudioFXEfectoVersus()
        {
            this.efectos_sonidos.AudioFXEfectoVersus();
        }

        /// <summary>
        /// Método que lanza el golpe del sonido del evento de vs.
        /// </summary>
        public void AudioFXEfectoVersusGolpe()
        {
            this.efectos_sonidos.AudioFXEfectoVersusGolpe();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido asociado a la apertura del panel.
        /// </summary>
        public void AudioFXEfectoPanelAbrir()
        {
            this.efectos_sonidos.AudioFXEfectoPanelAbrir();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido asociado al cierre del panel.
        /// </summary>
        public void AudioFXEfectoPanelCerrar()
        {
            this.efectos_sonidos.AudioFXEfectoPanelCerrar();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido del pulsador principal.
        /// </summary>
        public void AudioFXBotonPrincipal()
        {
            this.efectos_sonidos.AudioFXBotonPrincipal();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido del pulsador secundario.
        /// </summary>
        public void AudioFXBotonSecundario()
        {
            this.efectos_sonidos.AudioFXBotonSecundario();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido del pulsador de aceptar.
        /// </summary>
        public void AudioFXBotonAceptar()
        {
            this.efectos_sonidos.AudioFXBotonAceptar();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido del pulsador de cancelar.
        /// </summary>
        public void AudioFXBotonCancelar()
        {
            this.efectos_sonidos.AudioFXBotonCancelar();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido del pulsador de globos de avisos.
        /// </summary>
        public void AudioFXAlerta()
        {
            this.efectos_sonidos.AudioFXAlerta();
        }

        /// <summary>
        /// Método que recupera los efectos de sonido relacionados con las sumas de gemas tras ganar un partido.
        /// </summary>
        public void AudioFXDivisas()
        {
            this.efectos_sonidos.AudioFXDivisas();
        }

        /// <summary>
        /// Método que lanza el efecto de sonido de las gemas en la pantalla de resultado cuando el partido
        /// no ha terminado en empate.
        /// </summary>
        public void AudioFXDivisasPantallaResultadoPartido()
        {
            // The controller is found by path on every call rather than cached, so these hooks
            // also work in scenes that load it after this component wakes.
            if(!GameObject.Find("/Juego").GetComponent<ControladorJuego>().SiPartidoEmpatado())
            {
                // Gem sound is skipped after a draw, so a tied result screen plays no currency
                // effect.
                this.efectos_sonidos.AudioFXDivisas();
            }
        }

        /// <summary>
        /// Método que obtiene el efecto de sonido de las gemas que se lanzan cuando comienza el
        /// efecto vs, excepto en los partidos de entrenamiento.
        /// </summary>
        public void AudioFXDivisasEfectoVersus()
        {
            // Training matches give no gems, so the versus screen stays silent for them.
            ControladorJuego cj = GameObject.Find("/Juego").GetComponent<ControladorJuego>();
            if(cj.DameTipoPartido() != TipoPartido.ENTRENAMIENTO)
            {
                this.efectos_sonidos.AudioFXDivisas();
            }
        }

        /// <summary>
        /// Método que obtiene el efecto de sonido de la ruleta durante el giro de las banderas.
        /// </summary>
        public void AudioFXRuleta()
        {
            ControladorJuego cj = GameObject.Find("/Juego").GetComponent<ControladorJuego>();
            // The roulette only spins for competition and bot matches; other match types skip its
            // sound.
            if(cj.DameTipoPartido() == TipoPartido.COMPETICION || cj.DameTipoPartido() == TipoPartido.CONTRA_BOT)
            {
                this.efectos_sonidos.AudioFXRuletaPlay();
            }
        }

        /// <summary>
        /// Método que lanza el efecto de sonido de la ruleta cuando esta se ha parado para indicar el siguiente rival.
        /// </summary>
        public void AudioFXRuletaFinal()
        {
            ControladorJuego cj = GameObject.Find("/Juego").GetComponent<ControladorJuego>();
            // Same match-type filter as AudioFXRuleta, so the spin and stop sounds always come as
            // a pair.
            if (cj.DameTipoPartido() == TipoPartido.COMPETICION || cj.DameTipoPartido() == TipoPartido.CONTRA_BOT)
            {
                this.efectos_sonidos.AudioFXRuletaFinal();
            }
        }

        /// <summary>
        /// Método que lanza el efecto de sonido de la aparición de los emoticonos.
        /// </summary>
        public void AudioFXEmoticonos()
        {
            this.efectos_sonidos.AudioFXEmoticonos();
        }

        public void AudioFXDivisasVariante()
        {
            ControladorJuego cj = GameObject.Find("trivial").GetComponent<ControladorJuego>();
            // Compares the raw match type against 9, which has no TipoPartido constant.
            if (cj.DameTipoPartido() != 9)
            {
                this.efectos_sonidos.AudioFXDivisas();
            }
        }

        public void AudioFXRuletaVariante()
        {
            ControladorJuego cj = GameObject.Find("practical").GetComponent<ControladorJuego>();
            // 6 and 9 are raw match-type values with no TipoPartido constant.
            if (cj.DameTipoPartido() == 6 || cj.DameTipoPartido() == 9)
            {
                this.efectos_sonidos.AudioFXRuletaPlay();
            }
        }

        public void AudioFXRuletaFinalVariante()
        {
            ControladorJuego cj = GameObject.Find("it").GetComponent<ControladorJuego>();
            // 6 is a raw match-type value with no TipoPartido constant.
            if (cj.DameTipoPartido() == TipoPartido.COMPETICION || cj.DameTipoPartido() == 6)
            {
                this.efectos_sonidos.AudioFXRuletaFinal();
            }
        }

        #endregion Métodos públicos
    }

    #endregion Class
}
