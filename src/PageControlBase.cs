/*
 * Runs a page view through opening and closing behind a full-screen fade on UIManager's
 * EffectImage. Open snaps the overlay to opaque black, activates the view on top and calls
 * OpenPage and the enter hooks. It then runs the callback, sends the event named after the view
 * type with the options, and fades the overlay clear over 0.5 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class PageControlBase
{
    protected PageViewBase PageViewBase;

    public virtual void InitPageControl(PageViewBase pageViewBase)
    {
        this.PageViewBase = pageViewBase;
        this.PageViewBase.Init();
    }

    public virtual void Open(System.Action OpenAction, params object[] options)
    {
        Singletone<UIManager>.Instance.EffectImage.color = new Color(0, 0, 0, 1);
        PageViewBase.gameObject.SetActive(true);
        PageViewBase.gameObject.transform.SetAsLastSibling();
        PageViewBase.OpenPage(options);

        PageViewBase.OnEnterAnimationStart();
        PageViewBase.OnEnterAnimationComplete();


        if (OpenAction != null)
        {
            OpenAction();
        }


        // This must follow OpenPage, which subscribes the view's OnRefreshUI to this same event
        // name.
        EventManager.SendEvent(PageViewBase.GetType().Name, options);

        Singletone<UIManager>.Instance.EffectImage.DOColor(new Color(0, 0, 0, 0), 0.5f).OnComplete(() =>
        {
        });
    }

    public virtual void Close(System.Action CloseAction)
    {
        PageViewBase.OnExitAnimationStart();
        PageViewBase.OnExitAniamtionComplete();
        PageViewBase.ClosePage();

        // The view is deactivated, and CloseAction run, only when this 0.1 second fade completes.
        Singletone<UIManager>.Instance.EffectImage.DOColor(new Color(0, 0, 0, 1), 0.1f).OnComplete(() =>
        {

            if (PageViewBase != null)
            {
                PageViewBase.gameObject.SetActive(false);
            }

            if (CloseAction != null)
            {
                CloseAction();
            }
        });
    }

    public virtual void CloseAllPage()
    {
        // Runs the same steps as Close but without a fade, and only for a view that is active.
        if(PageViewBase.gameObject.activeSelf)
        {
            PageViewBase.OnExitAnimationStart();
            PageViewBase.OnExitAniamtionComplete();
            PageViewBase.ClosePage();
            PageViewBase.gameObject.SetActive(false);
        }

    }

    ~PageControlBase()
    {
    }
}
