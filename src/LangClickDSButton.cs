/*
 * Fires its callback after the pointer is held down long enough. While held, Update raises a
 * charge by deltaTime times Speed. When the charge passes 1 it invokes the registered action,
 * plays a sound, resets the charge and stops charging, so keeping the finger down does not fire
 * again until the next press. Releasing, clicking or leaving the button stops charging, and the
 * charge then drains at one per second. The charge is shown as the fill of "ButtonImage". Both
 * child images are visible only while the button is enabled, and it is registered with
 * HandleManager only during that time.
 */
using DG.Tweening;
using ALBEREL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LangClickDSButton : DSBaseButton
{
    protected override void Awake()
    {
        base.Awake();
        // Both children must exist. OnEnable, which runs after Awake, uses them without a null
        // check.
        LangButtonImage = transform.Find("ButtonImage").GetComponent<Image>();
        UpButtonImage = transform.Find("Image").GetComponent<Image>();
    }

    public float Speed = 1f;
    private Image LangButtonImage; //长按按钮
    private Image UpButtonImage;//起指图片
    private LangClickDSButton() : base()
    {
        this.LCdSonClick = new LCDSonClick();
    }

    public LCDSonClick LCdSonClick { get; set; }

    /// <summary>
    /// 清除事件
    /// </summary>
    public void AddEvent(UnityEngine.Events.UnityAction call, PageViewBase pageViewBase)
    {
        // With Speed 1, about one second of holding fires the button. With Speed 2 it takes about
        // half a second.
        Speed = 1f;
        StartClick = false;
        startTime = 0f;
        LCdSonClick.RemoveAllListeners();
        LCdSonClick.AddListener(call);
        CurrentPVB = pageViewBase;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        StartClick = false;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (eventData != null)
        {
            // A null eventData skips the base handling but still starts the hold, so code can
            // trigger it.
            base.OnPointerDown(eventData);
        }
        StartClick = true;

    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (eventData != null)
        {
            base.OnPointerUp(eventData);
        }

        StartClick = false;
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        // Dragging off the button cancels the hold. The charge is then left to drain instead of
        // being cleared.
        StartClick = false;

    }


    protected override void OnEnable()
    {
        base.OnEnable();
        HandleManager.Instance.AddHandle(this);
        LangButtonImage.enabled = true;
        UpButtonImage.enabled = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        HandleManager.Instance.RemoveHandle(this);
        LangButtonImage.enabled = false;
        UpButtonImage.enabled = false;
        // A hold cut short by disabling would otherwise keep charging once enabled again.
        StartClick = false;
    }
    private float startTime;

    private bool StartClick;
    private void Update()
    {

        if (StartClick)
        {
            // For example, at 60 frames per second with Speed 1, each frame adds about 0.0167, and
            // the charge passes 1 after roughly 61 frames.
            startTime += Time.deltaTime * Speed;
            if (startTime > 1f)
            {
                LCdSonClick.Invoke();
                startTime = 0f;
                // Clearing StartClick here means one hold produces exactly one invocation.
                StartClick = false;
                AudioManager.Instance.PlaySound(AudioType.PowerFull);
            }
        }
        else
        {
            if (startTime > 0f)
            {
                // A charge of 0.6 that is released takes about 0.6 seconds to empty.
                startTime -= Time.deltaTime;
            }
        }
        if (LangButtonImage != null)
        {
            LangButtonImage.fillAmount = startTime;
        }


    }

}

public class LCDSonClick : UnityEngine.UI.Button.ButtonClickedEvent
{
}
