/*
 * Animator state behaviour that sets the emoticono_activar bool back to false as soon as its state
 * is entered.
 */
using UnityEngine;

namespace Drasarel
{
    public class DesactivarAnimatorEmoticono : StateMachineBehaviour
    {
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool("emoticono_activar", false);
        }
    }
}
