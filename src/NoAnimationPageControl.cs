/*
 * Opens and closes a page immediately, with no transition. Unlike the fading version, the event
 * named after the page class is sent right after OpenPage, before the enter hooks and the open
 * callback, and everything runs synchronously within the call.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class NoAnimationPageControl : PageControlBase
{
    public override void Open(Action OpenAction, params object[] options)
    {
        // The overlay is set fully transparent so that a dark overlay left from an earlier
        // transition does not cover the page.
        UIManager.Instance.EffectImage.color = new Color(0, 0, 0, 0);
        PageViewBase.gameObject.SetActive(true);
        PageViewBase.OpenPage(options);
        EventManager.SendEvent(PageViewBase.GetType().Name, options);
        // Both enter hooks run back to back, with no animation between them.
        PageViewBase.OnEnterAnimationStart();
        PageViewBase.OnEnterAnimationComplete();
        OpenAction?.Invoke();
    }

    public override void Close(Action CloseAction)
    {
        // When the view is null, teardown is skipped but CloseAction still runs.
        if (PageViewBase != null)
        {
            PageViewBase.OnExitAnimationStart();
            PageViewBase.OnExitAniamtionComplete();
            PageViewBase.ClosePage();
            PageViewBase.gameObject.SetActive(false);
        }
        CloseAction?.Invoke();
    }


}
