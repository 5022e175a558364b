/*
 * Fires its callback after several quick presses. Each press adds 0.1 times Speed to a charge, and
 * Update drains that charge by one per second. When the charge passes 1, Update invokes the
 * registered action, plays a sound and resets the charge. The charge also drives the fill amount
 * of the "ButtonImage" child. The button is registered with HandleManager only while it is
 * enabled.
 */
using DG.Tweening;
using ALBEREL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FightDSButton : DSBaseButton
{
    protected override void Awake()
    {
        base.Awake();
        // A "ButtonImage" child is required, because Find returns null without one and calling
        // GetComponent on that null throws.
        ButtonImage = transform.Find("ButtonImage").GetComponent<Image>();
    }

    public float Speed = 3f;
    private Image ButtonImage;
    private float startTime = 0f;
    private FightDSButton() : base()
    {
        this.LCdSonClick = new FDSonClick();
    }

    public FDSonClick LCdSonClick { get; set; }
    public void AddEvent(UnityEngine.Events.UnityAction call, PageViewBase pageViewBase)
    {
        // Rebinding the button resets Speed and the charge, and replaces every earlier listener
        // rather than adding to them.
        Speed = 3;
        startTime = 0;
        LCdSonClick.RemoveAllListeners();
        LCdSonClick.AddListener(call);
        CurrentPVB = pageViewBase;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // With a null eventData the base handling is skipped but the press still charges, so code
        // can simulate presses.
        if (eventData != null)
        {
            base.OnPointerDown(eventData);
        }

        // With Speed 3 each press adds 0.3. Four presses made within a fraction of a second reach
        // about 1.2 and fire. Three presses reach at most 0.9 and drain back.
        startTime += 0.1f * Speed;
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (eventData != null)
        {
            base.OnPointerUp(eventData);
        }

    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        HandleManager.Instance.AddHandle(this);

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        HandleManager.Instance.RemoveHandle(this);
    }

    private void Update()
    {
        // The threshold check runs before the drain, and the fill is set last, so the image shows
        // empty on the frame it fires.
        if (startTime > 1f)
        {
            LCdSonClick.Invoke();
            startTime = 0f;
            AudioManager.Instance.PlaySound(AudioType.PowerFull);
        }
        if (startTime > 0f)
        {
            startTime -= Time.deltaTime;
        }

        if (ButtonImage != null)
        {
            ButtonImage.fillAmount = startTime;
        }
    }
}

public class FDSonClick : UnityEngine.UI.Button.ButtonClickedEvent
{
}
