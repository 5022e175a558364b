/*
 * Game buttons built on DSBaseButton, with optional SelectImage and ClickImage child overlays,
 * sounds and a replaceable click event. DSGameButton shows the select overlay on hover or
 * selection and the click overlay while pressed, and invokes its DSonClick listeners on click.
 * DSGameButtonForText dims the label to half alpha and brightens it on hover, selection or click.
 * DSSelectGameButton lets buttons sharing an event name act as one choice: a click sends that
 * event, whose handler clears a button's marking, and the clicked button then keeps its overlay
 * and colour. IsFreeze locks a DSSelectGameButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// 游戏中的按键
/// </summary>
public class DSGameButton : DSBaseButton
{
    /// <summary>
    /// Created in the constructor, so AddEvent and Invoke work even before Awake.
    /// </summary>
    public DSonClick dSonClick { get; set; }
    public Image SelectImage;
    protected Image ClickImage;
    public DSGameButton()
    {
        dSonClick = new DSonClick();
    }


    /// <summary>
    /// 进入声明模式
    /// </summary>
    /// <param name="call"></param>
    public void AddEvent(UnityEngine.Events.UnityAction call)
    {
        // Existing listeners are removed first, so the button holds only the last action given.
        dSonClick.RemoveAllListeners();
        dSonClick.AddListener(call);
    }
    /// <summary>
    /// 移除所有监听
    /// </summary>
    public void RelaseAllListeners()
    {
        dSonClick.RemoveAllListeners();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Both overlays start hidden each time the button is enabled.
        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }

        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // The overlay objects are activated but their Image components disabled, so visibility is
        // then switched only through enabled. Either child may be missing.
        Transform tempSelectImage = gameObject.transform.Find("SelectImage");
        if (tempSelectImage != null)
        {
            SelectImage = tempSelectImage.GetComponent<Image>();
            tempSelectImage.gameObject.SetActive(true);
            SelectImage.enabled = false;
        }
        Transform tempClickImage = gameObject.transform.Find("ClickImage");
        if (tempClickImage != null)
        {
            ClickImage = tempClickImage.GetComponent<Image>();
            tempClickImage.gameObject.SetActive(true);
            ClickImage.enabled = false;
        }


    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        // Listeners run before the click overlay is hidden.
        dSonClick.Invoke();

        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }

    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (SelectImage != null)
        {
            SelectImage.enabled = true;
        }

        Singletone<AudioManager>.Instance.PlaySound(AudioType.HoverButton);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        if (SelectImage != null)
        {
            SelectImage.enabled = true;
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }

        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        Singletone<AudioManager>.Instance.PlaySound(AudioType.UpButton);
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        Singletone<AudioManager>.Instance.PlaySound(AudioType.DownButton);
        if (ClickImage != null)
        {
            ClickImage.enabled = true;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }


        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
    }


}

/// <summary>
/// 按键事件内容
/// </summary>
public class DSonClick : UnityEngine.UI.Button.ButtonClickedEvent
{

}





public class DSGameButtonForText : DSGameButton
{
    protected override void OnEnable()
    {
        base.OnEnable();
        // Half-alpha white marks an idle label; the handlers below bring it back to full alpha.
        ButtonLabel.color = new Color(1, 1, 1, 0.5f);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        ButtonLabel.color = new Color(1, 1, 1, 1f);

    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        // The base handler already plays the hover sound.
        base.OnPointerEnter(eventData);
        ButtonLabel.color = new Color(1, 1, 1, 1f);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        ButtonLabel.color = new Color(1, 1, 1, 1f);

    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        // Returns to half alpha when the pointer leaves, even after a click.
        ButtonLabel.color = new Color(1, 1, 1, 0.5f);
    }

}




/// <summary>
/// 选择关卡按键
/// </summary>
public class DSSelectGameButton : DSGameButton
{
    /// <summary>
    /// Group event name. With IsSend set, the GameObject name is used instead; with neither, no
    /// event is registered or sent.
    /// </summary>
    public string SendButtonEventID = ""; public bool IsChageColor;
    /// <summary>
    /// Label colour captured on enable. It is restored on disable, on leaving while unselected, and
    /// on group reset.
    /// </summary>
    Color OrigenColor;
    public Color ClickColor;
    /// <summary>
    /// While true, click, press, exit and group reset do nothing; hovering still changes the
    /// colour.
    /// </summary>
    public bool IsFreeze;
    public bool IsSend;
    /// <summary>
    /// Set by this button's click and cleared by the group event; keeps the click colour when the
    /// pointer leaves.
    /// </summary>
    bool isSelect;
    protected override void OnEnable()
    {
        base.OnEnable();
        if (IsSend)
        {
            EventManager.RegisterEvent(transform.name, OnRefreshButtonSelect);
        }
        else if (SendButtonEventID != "")
        {
            EventManager.RegisterEvent(SendButtonEventID, OnRefreshButtonSelect);
        }
        if (IsChageColor && ButtonLabel != null)
        {
            OrigenColor = ButtonLabel.color;
        }

    }
    protected override void OnDisable()
    {
        base.OnDisable();
        if (IsSend)
        {
            // Unregisters under the name chosen the same way as in OnEnable, so IsSend and
            // SendButtonEventID must stay unchanged while the button is enabled.
            EventManager.UnRgisterEvent(transform.name, OnRefreshButtonSelect);
        }
        else if (SendButtonEventID != "")
        {
            EventManager.UnRgisterEvent(SendButtonEventID, OnRefreshButtonSelect);
        }
        if (IsChageColor && ButtonLabel != null)
        {
            ButtonLabel.color = OrigenColor;
        }


    }

    /// <summary>
    /// Replaces the base click entirely, so the click overlay stays on instead of being hidden. The
    /// event is sent before this button marks itself, so a group reset reaching this button during
    /// the send is followed by its own marking.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (IsFreeze)
        {
            return;
        }
        if (IsSend)
        {
            EventManager.SendEvent(transform.name);
        }
        else if (SendButtonEventID != "")
        {
            EventManager.SendEvent(SendButtonEventID);
        }
        if (ClickImage != null)
        {
            ClickImage.enabled = true;
        }

        dSonClick.Invoke();
        if (IsChageColor && ButtonLabel != null)
        {
            ButtonLabel.color = ClickColor;
        }
        isSelect = true;

    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (IsChageColor && ButtonLabel != null)
        {
            ButtonLabel.color = ClickColor;
        }

    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        // Skips the base handler, so the click overlay and, once selected, the click colour
        // survive the pointer leaving.
        if (IsFreeze)
        {
            return;
        }
        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }
        if (!isSelect)
        {
            if (IsChageColor && ButtonLabel != null)
            {
                ButtonLabel.color = OrigenColor;
            }
        }

    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        // Skips the base handler, so pressing plays the sound but shows no click overlay.
        if (IsFreeze)
        {
            return;
        }
        Singletone<AudioManager>.Instance.PlaySound(AudioType.DownButton);
    }

    /// <summary>
    /// Handler for the group event: clears this button's click overlay, colour and selection.
    /// </summary>
    private void OnRefreshButtonSelect(params object[] option)
    {
        if (IsFreeze)
        {
            return;
        }
        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
        if (IsChageColor && ButtonLabel != null)
        {
            ButtonLabel.color = OrigenColor;
        }
        isSelect = false;
    }
    /// <summary>
    /// Marks the button as chosen from code without sending the group event or setting isSelect.
    /// Expects a ClickImage child, which is not null-checked here.
    /// </summary>
    public void EnableClickImage()
    {
        ClickImage.enabled = true;
        if (IsChageColor && ButtonLabel != null)
        {
            ButtonLabel.color = ClickColor;
        }
    }
    public void DisableClickImage()
    {
        ClickImage.enabled = false;
        if (IsChageColor && ButtonLabel != null)
        {
            ButtonLabel.color = OrigenColor;
        }
    }
}
