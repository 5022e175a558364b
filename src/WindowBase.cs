/*
 * One UI layer. A window keeps a stack of pages, each a GameObject named after its view type under
 * the layer's transform, with the view component and a PageControlBase subclass that opens and
 * closes it. GoPage replaces the window's pages, AddPage stacks one on top, ClosePage and BackPage
 * take the top one away. When the last page goes, the pointer returns to StoreWindow, the window
 * that was current before this one: ClosePage gives its page its keys back, BackPage reopens it.
 * CloseWindow hides the pages and keeps them for a later BackPage; DestoryWindw removes them.
 * The Hud layer drops its pages on CloseWindow, as the level they show is over, and a window
 * without pages is passed over by BackPage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageData
{
    public string PageName;
    public PageViewBase PageViewBase;
    public PageControlBase PageControlBase;
    public object[] Options;
}

public class WindowBase
{
    public Transform WindowTransform;
    public WindowBase StoreWindow;
    protected List<PageData> PageList = new List<PageData>();

    public PageData CurrentPageData
    {
        get { return PageList.Count > 0 ? PageList[PageList.Count - 1] : null; }
    }

    public void WindowInit(Transform windowTransform)
    {
        WindowTransform = windowTransform;
    }

    protected PageData CreatePage<PV, PC>(object[] options) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        GameObject page = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(typeof(PV).Name)) as GameObject;
        page.name = typeof(PV).Name;
        page.transform.SetParent(WindowTransform, false);
        PageData pageData = new PageData { PageName = page.name, PageViewBase = page.GetComponent<PV>(), PageControlBase = new PC(), Options = options };
        pageData.PageControlBase.InitPageControl(pageData.PageViewBase);
        page.SetActive(false);
        PageList.Add(pageData);
        return pageData;
    }

    public virtual void GoPage<PV, PC>(params object[] options) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        DestoryWindw();
        CreatePage<PV, PC>(options).PageControlBase.Open(null, options);
    }

    public void AddPage<PV, PC>(params object[] options) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        CreatePage<PV, PC>(options).PageControlBase.Open(null, options);
    }

    public void ClosePage(Action CallBack = null)
    {
        PageData top = CurrentPageData;
        if (top == null)
        {
            CallBack?.Invoke();
            return;
        }
        PageList.Remove(top);
        top.PageControlBase.Close(() =>
        {
            UnityEngine.Object.Destroy(top.PageViewBase.gameObject);
            CallBack?.Invoke();
        });
        if (CurrentPageData != null)
        {
            CurrentPageData.PageViewBase.UnlockEventRegster();
        }
        else if (StoreWindow != null && Singletone<UIManager>.Instance.m_WindowBase == this)
        {
            Singletone<UIManager>.Instance.SwitchWindow(StoreWindow);
            if (StoreWindow.CurrentPageData != null)
            {
                StoreWindow.CurrentPageData.PageViewBase.UnlockEventRegster();
            }
        }
    }

    public void BackPage(params object[] options)
    {
        if (PageList.Count > 1)
        {
            ClosePage(null);
            return;
        }
        WindowBase target = StoreWindow;
        while (target != null && target.CurrentPageData == null)
        {
            target = target.StoreWindow;
        }
        if (target == null)
        {
            return;
        }
        DestoryWindw();
        Singletone<UIManager>.Instance.SwitchWindow(target);
        PageData page = target.CurrentPageData;
        // A page left showing under an added one (the settings) is closed before it opens again.
        page.PageControlBase.CloseAllPage();
        page.PageControlBase.Open(null, page.Options);
    }

    public virtual void CloseWindow()
    {
        foreach (PageData page in PageList)
        {
            page.PageControlBase.CloseAllPage();
        }
    }

    public void DestoryWindw()
    {
        CloseWindow();
        RemovePages();
    }

    protected void RemovePages()
    {
        foreach (PageData page in PageList)
        {
            UnityEngine.Object.Destroy(page.PageViewBase.gameObject);
        }
        PageList.Clear();
    }
}

public class SceneWindow : WindowBase
{
}

public class GameWindow : WindowBase
{
}

public class HudWindow : WindowBase
{
    public override void CloseWindow()
    {
        base.CloseWindow();
        RemovePages();
    }
}

public class TalkWindow : WindowBase
{
    /// <summary>
    /// Run once the talk page has opened; UIManager adds to it before each talk.
    /// </summary>
    public Action StartCallBack;

    public override void GoPage<PV, PC>(params object[] options)
    {
        DestoryWindw();
        Action callBack = StartCallBack;
        StartCallBack = null;
        CreatePage<PV, PC>(options).PageControlBase.Open(callBack, options);
    }
}

public class SystemWindow : WindowBase
{
}

public class MessageWindow : WindowBase
{
    public void OpenMessage(MessageBoxType _MessageBoxType, int TitleID, int ContentID, Action OKAction = null, Action CancelAction = null)
    {
        DestoryWindw();
        PageData page = CreatePage<MessagePageView, MessagePageControl>(null);
        page.PageControlBase.Open(null);
        ((MessagePageControl)page.PageControlBase).OpenMessageBox(_MessageBoxType, TitleID, ContentID, OKAction, CancelAction);
    }
}
