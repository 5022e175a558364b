/*
 * Init stores the Animator from the given object. InitAnimationList and PlayTalkAnimation have
 * empty bodies, so the name list stays empty.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 剧情Mono 用于实现Animator组件动画播放
/// </summary>
public class TalkEventAnimator
{
    private Animator Animator;

    private List<string> AnimationName = new List<string>();

    public void Init(GameObject TalkAnimatorObj)
    {
        Animator = TalkAnimatorObj.GetComponent<Animator>();
    }

    public void InitAnimationList()
    {
    }



    public void PlayTalkAnimation()
    {
    }
}
