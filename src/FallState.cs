/*
 * Leaving the attached animator state clears the player's static double-jump flag.
 */
using UnityEngine;

public class FallState : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.canDoubleJump = false;
    }

}
