/*
 * When the Animator leaves the state this behaviour is attached to, tells the ControladorJuego on
 * the root "Juego" object that the match start has finished.
 */
using UnityEngine;

namespace Drasarel
{
  public class GestorInicioPartido : StateMachineBehaviour
  {
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      GameObject.Find("/Juego").GetComponent<ControladorJuego>().FinInicioPartido();
    }
  }
}
