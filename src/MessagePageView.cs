/*
 * A one- or two-button message box. Init finds the three buttons and two labels and disables every
 * button. AddEevnet enables the middle button for Single, or the left and right buttons for
 * Double, appends the callbacks and sets the label keys. OpenMessage binds each button so that it
 * destroys the message layer and then runs Ok (left or middle) or Cancel (right). ClosePage
 * releases the button listeners and clears UIManager's IsMessageing flag.
 */
using ALBEREL;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class MessagePageView : PageViewBase
{
	private Label Tittle;
	private Label Content;
	private DSGameButton LeftBtn;
	private DSGameButton RightBtn;
	private DSGameButton MiddleBtn;
	private System.Action Ok;
    private System.Action Cancel;
	List<DSGameButton> MessageBtnList = new List<DSGameButton>();

    public override void Init(params object[] option)
    {
        base.Init(option);
		LeftBtn = transform.Find("LeftBtn").GetComponent<DSGameButton>();
		RightBtn = transform.Find("RightBtn").GetComponent<DSGameButton>();
		MiddleBtn = transform.Find("MiddleBtn").GetComponent<DSGameButton>();
		MessageBtnList.Add(LeftBtn);
		MessageBtnList.Add(RightBtn);
		MessageBtnList.Add(MiddleBtn);
		Tittle = transform.Find("MegTittle").GetComponent<Label>();
		Content = transform.Find("MegContent").GetComponent<Label>();
        // Every button starts disabled, and AddEevnet re-enables only the ones that the box type
        // uses.
        MiddleBtn.enabled = false;
        LeftBtn.enabled = false;
        RightBtn.enabled = false;
	}

	/// <summary>
	/// This is left empty because the content comes from AddEevnet and the buttons come from
	/// OpenMessage.
	/// </summary>
	public override void OpenPage(params object[] option)
	{
      
    }

	public  void AddEevnet(MessageBoxType _MessageBoxType,int TitleID, int ContentID,System.Action OKAction = null, System.Action CancelAction = null)
	{
       

        if (_MessageBoxType == MessageBoxType.Single)
        {
            // Callbacks are combined with +=, so if AddEevnet runs twice on this view, both
            // callbacks run on confirm.
            Ok += OKAction;
            MiddleBtn.enabled = true;

        }
        else if (_MessageBoxType == MessageBoxType.Double)
        {
			LeftBtn.enabled = true;
			RightBtn.enabled = true;
            Ok += OKAction;
            Cancel += CancelAction;
        }

		// Label.Key receives the title and content IDs passed in by the caller.
		Tittle.Key = TitleID;
		Content.Key = ContentID;
	}

	public void OpenMessage()
	{
		

        // All three buttons get handlers regardless of the box type.
        LeftBtn.AddEvent(() =>
        {
            // The message layer is destroyed first, and the callback runs afterwards.
            UIManager.Instance.DestoryWindowForName(UILayer.MessageLevel);
            if (Ok != null)
            {
                Ok();
            }
           
        });
        RightBtn.AddEvent(() => {

			UIManager.Instance.DestoryWindowForName(UILayer.MessageLevel);
            if (Cancel != null)
            {
                Cancel();
            }
          
        });
        MiddleBtn.AddEvent(() =>
        {
            UIManager.Instance.DestoryWindowForName(UILayer.MessageLevel);
            if (Ok != null)
            {
                Ok();
            }
        });
    }

    public override void ClosePage()
    {
        if (UIManager.Instance != null)
        {
            UIManager.Instance.RelaseDynamicWidget(this);
        }
		for (int i = 0; i < MessageBtnList.Count; i++)
		{
			MessageBtnList[i].RelaseAllListeners();
		}
        // Clearing this flag lets KeyControllerUI handle Escape and Tab again once the box is
        // gone.
        UIManager.Instance.IsMessageing = false;
    }


}
