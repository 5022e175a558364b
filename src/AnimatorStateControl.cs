/*
 * A state machine behaviour whose enter and exit hooks only call the base methods, so attaching it
 * to a state does not change playback.
 */
using UnityEngine;
/// <summary>
/// 动画状态监控  静止画面继续动画用的
/// </summary>
public class AnimatorStateControl : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
    }

}
