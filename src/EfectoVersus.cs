/*
 * Animator state behaviour for the versus animation. On entering the state it hides the app's
 * intermediate and opponent-search screens. On leaving it, it tells the game controller through
 * FinEfectoVersus.
 */
using UnityEngine;
namespace Drasarel
{
    public class EfectoVersus : StateMachineBehaviour
    {
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // A leading slash makes Find match only a root object named App; if none exists, the
            // GetComponent call on null throws.
            GestorApp controlador_app = GameObject.Find("/App").GetComponent<GestorApp>();
            controlador_app.DesactivarPantallaIntermedia();
            controlador_app.DesactivarPantallaBuscandoAdversario();
        }

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            GameObject.Find("/Juego").GetComponent<ControladorJuego>().FinEfectoVersus();
        }
    }
}
