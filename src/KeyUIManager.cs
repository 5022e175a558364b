/*
 * Turns a page's list of KeyUIEvent entries into keyboard bindings. Each entry's key type picks an
 * event name (Escape or Tab), and its UI type picks one of the private handler methods.
 * RegisterEvent subscribes each pair to EventManager, and UnRegisterEvent removes the pairs for
 * entries tagged with a given page name. KeyControllerUI reads the keyboard with GetKeyDown, so it
 * must be called every frame to catch presses. It sends the matching event only when a page is
 * current and the UI is neither in transition nor showing a message. A bottom bar lists the bound
 * keys, fades in and out, and reappears on mouse movement. Init must run before SetKeyBand,
 * ShowBar or CloseHide, which all use the bar's CanvasGroup.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyUIManager : Singletone<KeyUIManager>
{

    /// <summary>
    /// Holds the page whose entries were last registered. UnRegisterEvent clears it.
    /// </summary>
    private string CurrentActiveEventPageName;
    //注销事件
    public void UnRegisterEvent(List<KeyUIEvent> keyUIEventList, string PageName)
    {
        // Both variables are declared outside the loop, so an entry whose type matches no case
        // keeps the event name or handler of the entry before it.
        EventManager.GameEvent action = null;
        string eventName = "";
        CurrentActiveEventPageName = "";
        for (int i = 0; i < keyUIEventList.Count; i++)
        {
            // Only entries that RegisterEvent tagged with this page name are removed. Bindings
            // made for other pages stay in place.
            if (keyUIEventList[i].PageName == PageName)
            {
                switch (keyUIEventList[i].key_UI_KeyType)
                {
                    case Key_UI_KeyType.Escap:
                        eventName = EventTypeName.Escape_Event;
                        break;
                    case Key_UI_KeyType.Tab:
                        eventName = EventTypeName.Tab_Event;
                        break;
                    default:
                        break;
                }

                switch (keyUIEventList[i].key_UI_UIType)
                {
                    case Key_UI_UIType.Back:
                        // Delegates compare equal when their target and method match, so this new
                        // delegate equals the one RegisterEvent built for the same entry.
                        action = new EventManager.GameEvent(Back);
                        break;
                    case Key_UI_UIType.Setting:
                        action = new EventManager.GameEvent(GoSetting);
                        break;
                    case Key_UI_UIType.BackBattle:
                        action = new EventManager.GameEvent(BackBattle);
                        break;
                    case Key_UI_UIType.CloseSetting:
                        action = new EventManager.GameEvent(CloseSettingPage);
                        break;
                    case Key_UI_UIType.CloseAddPage:
                        action = new EventManager.GameEvent(CloseAddPage);
                        break;
                    case Key_UI_UIType.BackToStart:
                        action = new EventManager.GameEvent(BackToStart);
                        break;
                    default:
                        break;
                }

                if (eventName != "")
                {
                    EventManager.UnRgisterEvent(eventName, action);
                }

            }


        }
    }

    public void RegisterEvent(List<KeyUIEvent> keyUIEventList, string PageName)
    {
        CurrentActiveEventPageName = PageName;
        // Registering a page's keys clears the in-transition flag, which lets KeyControllerUI
        // respond again.
        UIManager.Instance.IsUIInAction = false;
        EventManager.GameEvent action = null;
        string eventName = "";
        for (int i = 0; i < keyUIEventList.Count; i++)
        {
            // The entry objects in the caller's list are tagged here, and UnRegisterEvent filters
            // on that tag.
            keyUIEventList[i].PageName = PageName;
            switch (keyUIEventList[i].key_UI_KeyType)
            {
                case Key_UI_KeyType.Escap:
                    eventName = EventTypeName.Escape_Event;
                    break;
                case Key_UI_KeyType.Tab:
                    eventName = EventTypeName.Tab_Event;
                    break;
                default:
                    break;
            }

            switch (keyUIEventList[i].key_UI_UIType)
            {
                case Key_UI_UIType.Back:
                    action = new EventManager.GameEvent(Back);
                    break;
                case Key_UI_UIType.Setting:
                    action = new EventManager.GameEvent(GoSetting);
                    break;
                case Key_UI_UIType.BackBattle:
                    action = new EventManager.GameEvent(BackBattle);
                    break;
                case Key_UI_UIType.CloseSetting:
                    action = new EventManager.GameEvent(CloseSettingPage);
                    break;
                case Key_UI_UIType.CloseAddPage:
                    action = new EventManager.GameEvent(CloseAddPage);
                    break;
                case Key_UI_UIType.BackToStart:
                    action = new EventManager.GameEvent(BackToStart);
                    break;
                default:
                    break;
            }

            if (eventName != "")
            {
                EventManager.RegisterEvent(eventName, action);
            }


        }
    }

    private void BackBattle(params object[] option)
    {
        // Asks for confirmation in a two-button box. Confirming ends the level and then navigates
        // back with the same options. Cancelling does nothing.
        UIManager.Instance.OPenMessage(MessageBoxType.Double, 1, 19002, () =>
        {
            LevelManager.Instance.PlayEnd();
            LevelManager.Instance.LevelEnd();
            UIManager.Instance.Back(option);
        }, () =>
        {
            //点击取消
        });
    }

    private void BackToStart(params object[] option)
    {
        // This is the same confirmation as BackBattle, without ending the level.
        UIManager.Instance.OPenMessage(MessageBoxType.Double, 1, 19001, () =>
        {
            UIManager.Instance.Back(option);
        }, () =>
        {
            //点击取消
        });
    }
    private void Back(params object[] option)
    {
        UIManager.Instance.Back(option);
    }

    private void GoSetting(params object[] option)
    {
        UIManager.Instance.OptionPage();
    }

    private void CloseSettingPage(params object[] option)
    {
        UIManager.Instance.CloseOptionPage();
    }
    private void CloseAddPage(params object[] option)
    {
        UIManager.Instance.ClosePage(null);
    }
    public void KeyControllerUI()
    {
        // Nothing happens until UIManager has a window and that window has current page data.
        if (UIManager.Instance != null && UIManager.Instance.m_WindowBase != null && UIManager.Instance.m_WindowBase.CurrentPageData != null)
        {
            // Keys are ignored during page transitions and while a message box is open.
            // MessagePageView.ClosePage clears IsMessageing.
            if (!UIManager.Instance.IsUIInAction && !UIManager.Instance.IsMessageing)
            {
                // If Escape and Tab are pressed on the same frame, only Escape is sent.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    EventManager.SendEvent(EventTypeName.Escape_Event);
                }
                else if (Input.GetKeyDown(KeyCode.Tab))
                {
                    EventManager.SendEvent(EventTypeName.Tab_Event);
                }
                // The bar reshow check is gated by the same conditions as the keys.
                MoveShow();
            }



        }
    }




    #region 底部按键bar


    /// <summary>
    /// Maps each key type to its hint object on the bottom bar. Init fills it with Tab and Escape
    /// only.
    /// </summary>
    private Dictionary<Key_UI_KeyType, Transform> NoticeKeyDic = new Dictionary<Key_UI_KeyType, Transform>();
    public void Init()
    {
        // The paths must exist. Calling Init a second time throws, because Dictionary.Add rejects
        // a key that is already present.
        NoticeCanvasGroup = GameMain.Instance.UIRoot.transform.Find("KeyUIImage/Notice").GetComponent<CanvasGroup>();
        Transform TabKeyTransform = GameMain.Instance.UIRoot.transform.Find("KeyUIImage/Notice/Root/TabKey");
        TabKeyTransform.gameObject.SetActive(false);
        NoticeKeyDic.Add(Key_UI_KeyType.Tab, TabKeyTransform);

        Transform EscKeyTransform = GameMain.Instance.UIRoot.transform.Find("KeyUIImage/Notice/Root/EscKey");
        EscKeyTransform.gameObject.SetActive(false);
        NoticeKeyDic.Add(Key_UI_KeyType.Escap, EscKeyTransform);
    }
    public void SetKeyBand(List<KeyUIEvent> keyUIEventList, bool IsHaveBottomKeyNotice)
    {
        // An empty list hides the bar through CloseHide, which also stops its tween and clears
        // IsBand.
        if (keyUIEventList.Count > 0)
        {
            IsBand = IsHaveBottomKeyNotice;
            if (IsBand)
            {
                ShowBar();

                // All hints are turned off first, then only the keys in the list are shown again.
                // Key types without a hint are ignored.
                foreach (var item in NoticeKeyDic)
                {
                    item.Value.gameObject.SetActive(false);
                }

                for (int i = 0; i < keyUIEventList.Count; i++)
                {
                    if (NoticeKeyDic.ContainsKey(keyUIEventList[i].key_UI_KeyType))
                    {
                        NoticeKeyDic[keyUIEventList[i].key_UI_KeyType].gameObject.SetActive(true);
                    }
                }

            }
            else
            {
                // For a page without a bar, the tween is stopped and the bar is hidden. IsFade is
                // cleared, and IsBand is false, so mouse movement cannot bring the bar back.
                IsFade = false;
                NoticeCanvasGroup.DOKill();
                NoticeCanvasGroup.alpha = 0;
            }

        }
        else
        {
            CloseHide();
        }


    }

    CanvasGroup NoticeCanvasGroup;

    /// <summary>
    /// IsFade turns true once a full show-and-fade cycle has finished. IsBand records whether the
    /// current page wants the bar. MoveShow needs both to be true.
    /// </summary>
    bool IsFade;
    bool IsBand;
    void MoveShow()
    {
        // Movement in any direction reshows the bar.
        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {
            if (IsFade && IsBand)
            {
                ShowBar();
            }

        }
    }

    void ShowBar()
    {
        IsFade = false;
        // A fade chain from an earlier show is stopped, so it cannot hide this one early.
        NoticeCanvasGroup.DOKill();
        NoticeCanvasGroup.alpha = 1;
        // The bar is set to full alpha, and fading from 1 to 1 over 3 s simply holds it there. It
        // then fades to 0 over 3 s, so it is visible for about 6 s before IsFade becomes true.
        NoticeCanvasGroup.DOFade(1, 3f).OnComplete(() => { NoticeCanvasGroup.DOFade(0, 3f).OnComplete(() => { IsFade = true; }); });
    }



    /// <summary>
    /// Clearing IsBand keeps the bar hidden until SetKeyBand is called with true again.
    /// </summary>
    public void CloseHide()
    {
        IsFade = false;
        NoticeCanvasGroup.DOKill();
        NoticeCanvasGroup.alpha = 0;
        IsBand = false;
    }

    #endregion
}

/// <summary>
/// One key binding for a page: the key, the UI action it triggers, and the owning page name, which
/// RegisterEvent fills in.
/// </summary>
public class KeyUIEvent
{
    public string PageName;
    public Key_UI_KeyType key_UI_KeyType;
    public Key_UI_UIType key_UI_UIType;
}
