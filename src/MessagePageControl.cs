/*
 * Controls the message page: it binds a MessagePageView and passes box requests to it.
 */
using System;

public class MessagePageControl : PageControlBase
{
    private MessagePageView M_MessagePageView;

    public override void InitPageControl(PageViewBase pageViewBase)
    {
        base.InitPageControl(pageViewBase);
        // The cast throws InvalidCastException if any other view type is passed in.
        M_MessagePageView = (MessagePageView)pageViewBase;
    }
    #region 弹出框


    public void OpenMessageBox(MessageBoxType _MessageBoxType,int TitleID, int ContentID, Action OKAction = null, Action CancelAction = null)
    {
        // The order matters: the content and callbacks are set first, and OpenMessage then binds
        // the button handlers that read them.
        M_MessagePageView.AddEevnet(_MessageBoxType, TitleID,ContentID, OKAction, CancelAction);
        M_MessagePageView.OpenMessage();
    }

    #endregion
}
