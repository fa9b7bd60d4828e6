/*
 * Passes goal-sequence calls on to the ControladorJuego found on the "Juego" object at Awake:
 * starting and ending the goal banner, and continuing the match.
 */
using UnityEngine;

namespace Drasarel
{
    public class ControladorEfectosGol : MonoBehaviour
    {
        private ControladorJuego controlador_juego;

        /// <summary>
        /// If no object named "Juego" exists, Find returns null and the GetComponent call throws.
        /// </summary>
        void Awake()
        {
            controlador_juego = GameObject.Find("Juego").GetComponent<ControladorJuego>();
        }

        public void IniciarEfectoBandaGol()
        {
            controlador_juego.IniciarEfectoBandaGol();
        }

        public void ReiniciarFormaciones()
        {
            controlador_juego.ContinuarPartido();
        }

        public void FinEfectoBandaGol()
        {
            controlador_juego.FinEfectoBandaGol();
        }
    }

}
