/*
 * A skill button charged by repeated presses. Each press adds to a value that drains over time and
 * is shown as the fill of the child image named ButtonImage. AddEventList sets the actions and
 * resets the charge. The first full charge fires action 0 and starts a second phase, where the
 * fill band picks action 0, 1 or 2, each fired once per change of band. The button registers with
 * HandleManager while enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 技能按键类
/// </summary>
public class AddFightDSButton : DSBaseButton
{

    private Image ButtonImage;
    private int Count;
    private float startTime;

    protected override void Awake()
    {
        base.Awake();
        ButtonImage = transform.Find("ButtonImage").GetComponent<Image>();
    }
    /// <summary>
    /// Charge added per press is 0.1 × Speed: 0.3 before the first full charge, then 0.15 up to
    /// half fill and 0.05 above it.
    /// </summary>
    float Speed =3;

    private List<AFDSonClick> aFDSonClickList;

    /// <summary>
    /// Index of the action fired last; -1 means none yet, so the first band reached always fires.
    /// </summary>
    int ChangeCount = -1;
    private AddFightDSButton()
    {
        aFDSonClickList = new List<AFDSonClick>();
    }

    /// <summary>
    /// 进入声明模式
    /// </summary>
    /// <param name="unityActionList"></param>
    /// <param name="pageViewBase"></param>
    public void AddEventList(List<UnityEngine.Events.UnityAction> unityActionList, PageViewBase pageViewBase)
    {

        aFDSonClickList.Clear();
        for (int i = 0; i < unityActionList.Count; i++)
        {
            AFDSonClick afdsonClick = new AFDSonClick();
            afdsonClick.RemoveAllListeners();
            afdsonClick.AddListener(unityActionList[i]);
            aFDSonClickList.Add(afdsonClick);

        }
        Speed = 3;
        Count = 0;
        startTime = 0;
        ButtonImage.fillAmount = 0;
        ChangeCount = -1;
        CurrentPVB = pageViewBase;
    }

    /// <summary>
    /// Fires action i only when it differs from the one fired last. The index must lie inside the
    /// list, so the second phase needs at least three actions.
    /// </summary>
    public void ExcuteEvent(int i)
    {
        if (i != ChangeCount)
        {
            ChangeCount = i;
            if (aFDSonClickList[i] != null)
                aFDSonClickList[i].Invoke();
        }
    }
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        // A null event is accepted so charge can be added without a pointer event; the base call
        // is then skipped.
        if (eventData != null)
        {
            base.OnPointerDown(eventData);
        }
        startTime += 0.1f * Speed;
        Log.D("Speed:" + Speed);
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
    }
    private bool IsPowerFull;
    private void Update()
    {
        if (Count > 0)
        {
            if (ButtonImage.fillAmount > 0.5f && ButtonImage.fillAmount < 1)
            {
                Speed = 0.5f;
                ExcuteEvent(1);
            }
            else if (ButtonImage.fillAmount >= 1)
            {
                ExcuteEvent(2);
                // Plays once as the fill reaches 1, not on every frame it stays there.
                if (!IsPowerFull)
                    Singletone<AudioManager>.Instance.PlaySound(AudioType.PowerFull);
            }
            else
            {
                ExcuteEvent(0);
                Speed = 1.5f;
            }
            IsPowerFull = ButtonImage.fillAmount >= 1;
        }

        // First phase: once the fill reaches 1, action 0 fires, Count becomes 1 and the charge
        // restarts from 0.
        if (ButtonImage.fillAmount >= 1 && Count == 0 && Count < aFDSonClickList.Count)
        {
            ExcuteEvent(Count);
            Count++;
            startTime = 0;
        }
        if (startTime > 0)
        {
            // Drains 0.1 per second, so a full charge empties in about ten seconds without
            // presses.
            startTime -= Time.deltaTime * 0.1f;
        }
        if (ButtonImage != null)
        {
            ButtonImage.fillAmount = startTime;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        Singletone<HandleManager>.Instance.AddHandle(this);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Singletone<HandleManager>.Instance.RemoveHandle(this);
    }
}

/// <summary>
/// 技能事件内容
/// </summary>
public class AFDSonClick : UnityEngine.UI.Button.ButtonClickedEvent
{

}
