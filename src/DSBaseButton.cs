/*
 * Base for the game's buttons. It receives the listed pointer, select and submit events through
 * empty virtual handlers that subclasses override. It also switches its own Image and first child
 * Text on and off together with the component. IsActivityPage tells whether the page view in
 * CurrentPVB is the page currently shown by UIManager's window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
  
public class DSBaseButton : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerClickHandler, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler, ISelectHandler, ISubmitHandler
{
    protected PageViewBase CurrentPVB;
    public bool IsActivityPage()
    {
        // No assigned page view or no open window counts as not active.
        if (CurrentPVB == null || Singletone<UIManager>.Instance.m_WindowBase == null)
        {
            return false;
        }
        if (CurrentPVB == Singletone<UIManager>.Instance.m_WindowBase.CurrentPageData.PageViewBase)
        {
            return true;
        }
        return false;
    }
    private Image ButtonImage;
    protected Text ButtonLabel;
    protected virtual void Awake()
    {
        ButtonImage = GetComponent<Image>();
        // GetComponentInChildren also checks this object itself, so a Text on the button's own
        // GameObject is picked first.
        ButtonLabel = GetComponentInChildren<Text>();
    }
    protected virtual void OnEnable()
    {
        // Needs an Image on the same GameObject, as ButtonImage is not null-checked.
        ButtonImage.enabled = true;
        if (ButtonLabel != null)
        {
            ButtonLabel.enabled = true;
        }
    }
    protected virtual void OnDisable()
    {
        ButtonImage.enabled = false;
        if (ButtonLabel != null)
        {
            ButtonLabel.enabled = false;
        }

    }
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnDrop(PointerEventData eventData)
    {
    }
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
    }
    public virtual void OnSelect(BaseEventData eventData)
    {
    }

    /// <summary>
    /// Not virtual, so subclasses cannot override submit handling.
    /// </summary>
    public void OnSubmit(BaseEventData eventData)
    {
    }
}
