/*
 * Shows one line of dialogue: the speaker name, the text, an optional still or Spine illustration
 * and a next marker. Base OpenPage subscribes OnRefreshUI to the event named after this class.
 * Each event carries a Talk in option[0] and a bool in option[1] that picks typed or instant
 * display. In typed mode the typewriter's completion callback shows the marker and calls UIEndTalk
 * on TalkManager's current talk event. ClosePage tweens the text panel out to OTran.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class TalkPageView : PageViewBase
{
    private Label RoleNameText;
    private Label content;
    private Image NextTip;

    private Transform MoveTran;
    private Transform TragetTran;
    private Transform OTran;

    private Image CGImage;
    private SkeletonGraphic m_skeletonGraphic;
    public override void Init(params object[] option)
    {
        base.Init(option);
        CGImage = gameObject.transform.Find("CGPoint/CG").GetComponent<Image>();
        MoveTran = gameObject.transform.Find("MoveTran");
        TragetTran = gameObject.transform.Find("TragetTran");
        OTran = gameObject.transform.Find("OTran");
        RoleNameText = MoveTran.Find("Name").GetComponent<Label>();
        content = MoveTran.Find("Content").GetComponent<Label>();
        NextTip = MoveTran.Find("NextTip").GetComponent<Image>();
        m_skeletonGraphic = gameObject.transform.Find("CGPoint/CGSpine").GetComponent<SkeletonGraphic>();
        // All three graphics start hidden, and OnRefreshUI turns them on for each line.
        m_skeletonGraphic.enabled = false;
        CGImage.enabled = false;
        NextTip.enabled = false;
    }

    public override void OpenPage(params object[] option)
    {
        base.OpenPage();
        content.Stop();
    }

    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        NextTip.enabled = false;
        // With no options nothing changes; otherwise both option[0] and option[1] are read, so
        // senders must pass two entries.
        if (option != null && option.Length>0)
        {
            Singletone<TalkManager>.Instance.IsRunTalking = true;
            bool isTyping = (bool)option[1];

            Talk CurrentTalk = (Talk)option[0];

            if (isTyping)
            {

                // When isOpenImage is true, only the graphics the Talk provides are switched on; a
                // graphic it lacks keeps whatever state the previous line left.
                if(CurrentTalk.isOpenImage)
                {
                    if (CurrentTalk.Cg != null)
                    {
                        CGImage.sprite = CurrentTalk.Cg;
                        CGImage.enabled = true;
                    }


                    if(CurrentTalk.CG_SkeletonDataAsset!=null)
                    {
                        CurrentTalk.Play(m_skeletonGraphic);
                        m_skeletonGraphic.enabled = true;
                    }
                }
                else
                {
                    CGImage.enabled = false;
                     m_skeletonGraphic.enabled = false;
                }

                RoleNameText.Key = CurrentTalk.CurrentNpcName;
                content.Typewriter(CurrentTalk.ContentText, () =>
                {
                    NextTip.enabled = true;
                    Singletone<TalkManager>.Instance.CurrentTalkEvent.UIEndTalk();
                });
                FixAniamtion();
            }
            else
            {
                // Instant mode stops the typewriter and sets the full text at once. It leaves the
                // illustrations as they are and does not call UIEndTalk.
                content.Stop();
                RoleNameText.Key = CurrentTalk.CurrentNpcName;
                content.Key = CurrentTalk.ContentText;
                NextTip.enabled = true;
                FixAniamtion();
            }
        }
    }

    private void FixAniamtion()
    {
    }

    public override void ClosePage()
    {
        base.ClosePage();
        MoveTran.DOMove(OTran.position, 0.3f);
    }
}
