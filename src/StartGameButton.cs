/*
 * Start-menu button that swaps three CanvasGroup layers by alpha: a static idle layer, a select
 * layer shown on hover or selection, and a click layer shown while pressed. It plays hover, down
 * and up sounds, and invokes its own event on click. Awake finds the layers by child name and
 * activates them, so that only alpha decides what is visible. OnEnable then resets the button to
 * show just the static layer, and OnDisable hides all three layers.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class StartGameButton : DSBaseButton
{
	public CanvasGroup SelectImage; //需要开启的图片
	public CanvasGroup ClickImage; //需要开启的图片
	private StartGameButton() : base()
	{
		// The event object exists from construction, so AddEvent works on any instance.
		this.dSonClick = new DSStartClick();
	}

	public DSStartClick dSonClick { get; set; }

	public void AddEvent(UnityEngine.Events.UnityAction call)
	{
		// Calling AddEvent replaces the previous listeners rather than adding to them.
		dSonClick.RemoveAllListeners();
		dSonClick.AddListener(call);
	}

	/// <summary>
	/// This is the "StaticImage" layer that is shown while idle. The enter, exit and down handlers
	/// use it without a null check, so the button needs that child.
	/// </summary>
	private CanvasGroup this_Image;
	protected override void OnEnable()
	{
		base.OnEnable();
		if (ClickImage != null)
		{
			ClickImage.alpha = 0;
		}

		if (SelectImage != null)
		{
			SelectImage.alpha = 0;
		}

		if (this_Image != null)
		{
			this_Image.alpha = 1;
		}

	}
	protected override void Awake()
	{
		base.Awake();
		Transform SelectChild = gameObject.transform.Find("SelectImage");
		if (SelectChild != null)
		{
			SelectImage = SelectChild.GetComponent<CanvasGroup>();
			// The child is activated here so that alpha alone controls its visibility from this
			// point on.
			SelectChild.gameObject.SetActive(true);
			SelectImage.alpha = 0;
		}
		Transform ClickChild = gameObject.transform.Find("ClickImage");
		if (ClickChild != null)
		{
			ClickImage = ClickChild.GetComponent<CanvasGroup>();
			ClickChild.gameObject.SetActive(true);
			ClickImage.alpha = 0;
		}
		Transform this_Child = gameObject.transform.Find("StaticImage");
		if (this_Child != null)
		{
			this_Image = this_Child.GetComponent<CanvasGroup>();
		}

	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
		// The event fires after the base click, and the click layer is then hidden.
		dSonClick.Invoke();
		if (ClickImage != null)
			ClickImage.alpha = 0;
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		if (SelectImage != null)
		{
			SelectImage.alpha = 1;
			// The static layer is hidden only when a select layer exists to replace it.
			this_Image.alpha = 0;
		}

		// The hover sound plays on pointer enter only. OnSelect, which handles keyboard or
		// controller selection, changes visuals without sound.
		AudioManager.Instance.PlaySound(AudioType.HoverButton);
	}

	public override void OnSelect(BaseEventData eventData)
	{
		base.OnSelect(eventData);
		if (SelectImage != null)
		{
			SelectImage.alpha = 1;
			this_Image.alpha = 0;
		}

	}
	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		if (SelectImage != null)

			SelectImage.alpha = 0;



		if (ClickImage != null)
			ClickImage.alpha = 0;
		// Leaving the button always restores the static layer, even if the pointer is still down.
		this_Image.alpha = 1;


	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		AudioManager.Instance.PlaySound(AudioType.UpButton);
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		AudioManager.Instance.PlaySound(AudioType.DownButton);
		// The click layer stays visible after release until a click or a pointer exit hides it.
		if (ClickImage != null)
			ClickImage.alpha = 1;
		this_Image.alpha = 0;
	}
	protected override void OnDisable()
	{
		base.OnDisable();
		if (ClickImage != null)
			ClickImage.alpha = 0;
		if (SelectImage != null)
			SelectImage.alpha = 0;
		// OnDisable hides the static layer too, and OnEnable sets it back to 1.
		if (this_Image != null)
			this_Image.alpha = 0;
	}
}

public class DSStartClick : UnityEngine.UI.Button.ButtonClickedEvent
{
}
