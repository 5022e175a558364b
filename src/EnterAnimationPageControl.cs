/*
 * Opens a page behind a black full-screen overlay that fades to transparent over 0.5 s. The open
 * callback and the event named after the page class run only after the fade finishes. Closing is
 * immediate.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class EnterAnimationPageControl : PageControlBase
{
    public override void Open(Action OpenAction, params object[] options)
    {
        // The overlay is made opaque before the page is activated, so the page is set up while
        // covered.
        UIManager.Instance.EffectImage.color = new Color(0, 0, 0, 1);
        PageViewBase.gameObject.SetActive(true);
        PageViewBase.OpenPage(options);
        // Both enter hooks run back to back before the fade starts, not around it.
        PageViewBase.OnEnterAnimationStart();
        PageViewBase.OnEnterAnimationComplete();

        UIManager.Instance.EffectImage.DOColor(new Color(0, 0, 0, 0), 0.5f).OnComplete(() =>
        {
            OpenAction?.Invoke();
            // The event name is the page's runtime class name, so listeners subscribe using that
            // name.
            EventManager.SendEvent(PageViewBase.GetType().Name, options);
        });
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
