/*
 * Base for pages. Init calls SetKeyUI so a subclass can fill keyUIEventList. OpenPage registers
 * those keys with KeyUIManager under the GameObject's name and subscribes OnRefreshUI to the event
 * named after the runtime type. ClosePage releases pooled widgets and removes both registrations.
 * Each register is preceded by an unregister with the same list and name. LockEventUnRegster and
 * UnlockEventRegster pause and restore the keys while another page sits on top, as
 * UIManager.AddPage and OptionPage do.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageViewBase : MonoBehaviour
{
    public List<GameObject> widgetControlList = new List<GameObject>();

    public virtual void OnEnterAnimationStart()
    {

    }

    public virtual void OnEnterAnimationComplete()
    {

    }

    public virtual void OnExitAnimationStart()
    {

    }

    public virtual void OnExitAniamtionComplete()
    {

    }

    public virtual void OpenPage(params object[] option)
    {
        RegisterUIEvent();
    }

    public virtual void ClosePage()
    {
        if (Singletone<UIManager>.Instance != null)
        {
            Singletone<UIManager>.Instance.RelaseDynamicWidget(this);
        }

        Singletone<KeyUIManager>.Instance.CloseHide();
        UnRegisterUIEvent();

    }

    public virtual void Init(params object[] option)
    {
        SetKeyUI();
    }

    /// <summary>
    /// Only appended to, in SetKeyUI. Nothing here clears it, so each Init call adds the entries
    /// again.
    /// </summary>
    protected List<KeyUIEvent> keyUIEventList = new List<KeyUIEvent>();


    /// <summary>
    /// Passed to SetKeyBand on register and on unlock.
    /// </summary>
    public bool IsHaveBottomKeyNotice = true;

    protected virtual void OnRefreshUI(params object[] option)
    {

    }

    private void RegisterUIEvent()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList, gameObject.name);
        Singletone<KeyUIManager>.Instance.RegisterEvent(keyUIEventList, gameObject.name);
        Singletone<KeyUIManager>.Instance.SetKeyBand(keyUIEventList, IsHaveBottomKeyNotice);

        EventManager.UnRgisterEvent(GetType().Name, OnRefreshUI);
        EventManager.RegisterEvent(GetType().Name, OnRefreshUI);

    }

    private void UnRegisterUIEvent()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList, gameObject.name);
        EventManager.UnRgisterEvent(GetType().Name, OnRefreshUI);
    }

    public void OnDestroy()
    {
    }

    /// <summary>
    /// 设置按键类型和页面类型
    /// </summary>
    protected virtual void SetKeyUI()
    {

    }

    public void LockEventUnRegster()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList, gameObject.name);
    }

    /// <summary>
    /// Repeats the key half of RegisterUIEvent and leaves the refresh event subscription alone.
    /// </summary>
    public void UnlockEventRegster()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList, gameObject.name);
        Singletone<KeyUIManager>.Instance.RegisterEvent(keyUIEventList, gameObject.name);
        Singletone<KeyUIManager>.Instance.SetKeyBand(keyUIEventList, IsHaveBottomKeyNotice);
    }
}
