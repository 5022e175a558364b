/*
 * Holds one window per UILayer and a pointer to the current one, to which AddPage, Back and
 * ClosePage are forwarded. GoPage moves between layers: it closes the current window and records
 * it as the target layer's StoreWindow. When destroying, it records only the old window's own
 * StoreWindow. It then asks the target to open the page types. Talk and option pages move the
 * pointer too. AddTalkPage saves the previous window in TempWindowBase for CloseTalkPage to
 * restore, and OptionPage stores it as the System layer's StoreWindow. Init must run first; it
 * also caches the fade, loading and start-animation objects.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singletone<UIManager>
{
    /// <summary>
    /// Set true by GoPage, AddPage, Back and ClosePage; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool IsUIInAction = false;
    /// <summary>
    /// Filled once by Init. A second Init throws ArgumentException on the repeated keys.
    /// </summary>
    private Dictionary<UILayer, WindowBase> LayerDic = new Dictionary<UILayer, WindowBase>();

    private WindowBase m_Current_WindowBase;
    public WindowBase m_WindowBase
    {
        get
        {
            return m_Current_WindowBase;
        }
    }

    /// <summary>
    /// PageControlBase uses this as the full-screen fade overlay when a page opens and closes.
    /// </summary>
    public Image EffectImage;

    #region 动画
    public Transform StartImage;


    public Image StartBackImage;

    public SkeletonGraphic Start_SkeletonGraphic;

    private WindowBase TempWindowBase;

    /// <summary>
    /// Set true by OPenMessage and not cleared in this class.
    /// </summary>
    public bool IsMessageing = false;


    public Image LoadingImage;
    public Slider LoadingSlider;
    public Text loadProgress;
    #endregion

    /// <summary>
    /// Children are found by path. A missing EffectImage, loading or start child makes its
    /// GetComponent call throw NullReferenceException.
    /// </summary>
    public void Init(Transform uiRoot)
    {
        SceneWindow sceneWindow = new SceneWindow();
        sceneWindow.WindowInit(uiRoot.Find("SceneLevel"));
        LayerDic.Add(UILayer.SceneLevel, sceneWindow);

        GameWindow gameWindow = new GameWindow();
        gameWindow.WindowInit(uiRoot.Find("GameLevel"));
        LayerDic.Add(UILayer.GameLevel, gameWindow);

        HudWindow hudWindow = new HudWindow();
        hudWindow.WindowInit(uiRoot.Find("HudLevel"));
        LayerDic.Add(UILayer.HudLevel, hudWindow);

        TalkWindow talkWindow = new TalkWindow();
        talkWindow.WindowInit(uiRoot.Find("TalkLevel"));
        LayerDic.Add(UILayer.TalkLevel, talkWindow);

        SystemWindow systemWindow = new SystemWindow();
        systemWindow.WindowInit(uiRoot.Find("SystemLevel"));
        LayerDic.Add(UILayer.SystemLevel, systemWindow);

        MessageWindow messageWindow = new MessageWindow();
        messageWindow.WindowInit(uiRoot.Find("MessageLevel"));
        LayerDic.Add(UILayer.MessageLevel, messageWindow);

        EffectImage = uiRoot.Find("EffectImage").GetComponent<Image>();

        LoadingImage = uiRoot.Find("LoadingImage").GetComponent<Image>();
        LoadingSlider = uiRoot.Find("LoadingImage/SpeakSlider").GetComponent<Slider>();
        loadProgress = uiRoot.Find("LoadingImage/ProgressValue").GetComponent<Text>();


        StartImage = uiRoot.Find("StartImage");
        Start_SkeletonGraphic = uiRoot.Find("StartImage/StartSpine").GetComponent<SkeletonGraphic>();
        StartBackImage = uiRoot.Find("StartImage/StartBackImage").GetComponent<Image>();
    }

    /// <summary>
    /// The callback runs only after StartBackImage has faded to opaque black over 1.2 seconds and
    /// StartImage has been hidden.
    /// </summary>
    public void HideStartAni(System.Action CallBack)
    {
        StartBackImage.DOColor(new Color(0, 0, 0, 1), 1.2f).OnComplete(() =>
        {
            StartImage.gameObject.SetActive(false);

            if(CallBack!=null)
            {
                CallBack();
            }
        });
    }

    public void AddStartEvent(Spine.AnimationState.TrackEntryDelegate CallBack)
    {
        // Adds to the Spine Complete event, which fires as each track entry finishes. Nothing here
        // removes the handler.
        Start_SkeletonGraphic.AnimationState.Complete += CallBack;
    }


    /// <summary>
    /// 打开一个新页面，并且关闭之前的页面
    /// </summary>
    public void GoPage<PV, PC>(UILayer UILayer, bool isDestory=false, params object[] options) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        // Example with current Game and target Hud. Without isDestory, Hud.StoreWindow becomes
        // Game and Game is closed. With isDestory, Game is closed and destroyed, and Hud inherits
        // Game's StoreWindow instead. When the target equals the current window and isDestory is
        // false, nothing is closed.
        IsUIInAction = true;
        if (m_Current_WindowBase != null)
        {
            //是否销毁当前的Page
            if (isDestory)
            {
                if(m_Current_WindowBase!= LayerDic[UILayer])
                {
                    if(m_Current_WindowBase.StoreWindow!=null)
                    {
                        LayerDic[UILayer].StoreWindow = m_Current_WindowBase.StoreWindow;
                    }

                    // CloseWindow acts on m_Current_WindowBase, so it must run before the field is
                    // cleared.
                    CloseWindow();
                    m_Current_WindowBase.DestoryWindw();
                    m_Current_WindowBase = null;
                }
                else
                {
                    //暂存Page
                    // The StoreWindow is taken before CloseWindow and DestoryWindw run. It is put
                    // back on the same layer afterwards when it is not null.
                    WindowBase TempWindow = m_Current_WindowBase.StoreWindow;
                    CloseWindow();
                    m_Current_WindowBase.DestoryWindw();
                    m_Current_WindowBase = null;

                    if(TempWindow != null)
                    {
                        LayerDic[UILayer].StoreWindow = TempWindow;
                    }

                }
            }
            else
            {
                if (m_Current_WindowBase != LayerDic[UILayer])
                {
                    LayerDic[UILayer].StoreWindow = m_Current_WindowBase;
                    CloseWindow();
                }
            }
        }
        m_Current_WindowBase = LayerDic[UILayer];
        LayerDic[UILayer].GoPage<PV, PC>(options);
    }

    public void AddPage<PV, PC>(params object[] options) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        IsUIInAction = true;

        // Needs a current window with a current page. That page's keys are paused before the added
        // page registers its own.
        m_Current_WindowBase.CurrentPageData.PageViewBase.LockEventUnRegster();
        m_Current_WindowBase.AddPage<PV, PC>(options);
    }

    public void Back(params object[] option)
    {
        IsUIInAction = true;
        m_Current_WindowBase.BackPage(option);
    }

    public void ClosePage(System.Action CallBack = null)
    {
        IsUIInAction = true;
        m_Current_WindowBase.ClosePage(CallBack);
    }

    /// <summary>
    /// The pool is keyed by page, and PageViewBase.ClosePage returns the page's widgets through
    /// RelaseDynamicWidget.
    /// </summary>
    public GameObject LoadDynamicWidget(PageViewBase PV, string widgetName, Transform ParentTrans)
    {
        return UIWidgetPoolManager.Instance.GetWidget(PV, widgetName, ParentTrans);
    }

    public void SwitchWindow(WindowBase windowBase)
    {
        m_Current_WindowBase = windowBase;
    }

    public void CloseWindow()
    {
        m_Current_WindowBase.CloseWindow();
    }

    /// <summary>
    /// 销毁某个Window
    /// </summary>
    public void DestoryWindowForName(UILayer uILayer)
    {
        LayerDic[uILayer].DestoryWindw();
    }

    public void RelaseDynamicWidget(PageViewBase pageViewBase)
    {
        UIWidgetPoolManager.Instance.ReleaseWidget(pageViewBase);
    }


    /// <summary>
    /// 打开消息盒子
    /// </summary>
    /// <param name="_MessageBoxType">消息类型</param>
    /// <param name="TitleID">标题</param>
    /// <param name="ContentID">消息内容</param>
    /// <param name="OKAction">确定回调</param>
    /// <param name="CancelAction">取消回调</param>
    public void OPenMessage(MessageBoxType _MessageBoxType, int TitleID, int ContentID, System.Action OKAction = null, System.Action CancelAction = null)
    {
        var Message = (MessageWindow)LayerDic[UILayer.MessageLevel];
        IsMessageing = true;
        Message.OpenMessage(_MessageBoxType, TitleID, ContentID, OKAction, CancelAction);
    }

    /// <summary>
    /// Closes the current window without saving it in TempWindowBase, which AddTalkPage does. Each
    /// call adds the callback to StartCallBack with +=, so repeated calls accumulate handlers.
    /// </summary>
    public void OpenTalkPage(System.Action OpenTalkCallBack)
    {
        m_Current_WindowBase.CloseWindow();
        m_Current_WindowBase = LayerDic[UILayer.TalkLevel];
        (m_Current_WindowBase as TalkWindow).StartCallBack += OpenTalkCallBack;
        m_Current_WindowBase.GoPage<TalkPageView, PageControlBase>(null);
    }

    public void AddTalkPage(System.Action OpenTalkCallBack)
    {
        TempWindowBase = m_Current_WindowBase;
        m_Current_WindowBase = LayerDic[UILayer.TalkLevel];
        (m_Current_WindowBase as TalkWindow).StartCallBack += OpenTalkCallBack;
        m_Current_WindowBase.GoPage<TalkPageView, NoAnimationPageControl>(null);
    }

    /// <summary>
    /// Only moves the pointer back; the talk window itself is not closed here.
    /// </summary>
    public void CloseTalkPage()
    {
        m_Current_WindowBase = TempWindowBase;
    }

    public void OptionPage(params object[] options)
    {
        m_Current_WindowBase.CurrentPageData.PageViewBase.LockEventUnRegster();
        // The current window is kept as the System layer's StoreWindow, and its page's keys are
        // paused before the settings page opens.
        LayerDic[UILayer.SystemLevel].StoreWindow = m_Current_WindowBase;
        m_Current_WindowBase = LayerDic[UILayer.SystemLevel];
        m_Current_WindowBase.AddPage<SettingPageView, NoAnimationPageControl>(options);
    }

    public void CloseOptionPage()
    {
        // The System layer window is destroyed in the callback passed to ClosePage, not
        // immediately.
        UIManager.Instance.ClosePage(() =>
        {
            LayerDic[UILayer.SystemLevel].DestoryWindw();
        });
    }
}
