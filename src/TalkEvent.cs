/*
 * Groups all Talk_Data rows sharing one TalkEventID into Talk objects and steps through them.
 * Start_TalkAction rewinds and stores the end callback. Each Next_TalkAction call then either
 * shows the next line or, if the current line is still marked as talking, only sends a false flag
 * to the talk page. IsTalking separates the two: showing a line sets it, and the next call or
 * UIEndTalk clears it. After the last line the talk window is destroyed, the end callback runs
 * once and speech audio stops.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Spine.Unity;
/// <summary>
/// 一场对话，整个talk集合
/// </summary>
public class TalkEvent {

    /// <summary>
    /// 对话event集
    /// </summary>
    public List<Talk_Data> talk_DataList = new List<Talk_Data>();
    /// <summary>
    /// Talk集
    /// </summary>
    public List<Talk> talkList = new List<Talk>();

    /// <summary>
    /// 对话头像表
    /// </summary>
    public List<Image> TalkImageList= new List<Image>();
    /// <summary>
    /// Talk角色spine集
    /// </summary>
    public List<SkeletonDataAsset> m_Talk_SkeletonDataAssets = new List<SkeletonDataAsset>();

    /// <summary>
    /// CG动画播放器
    /// </summary>
    public TalkEventAnimator TalkEventAnimator = new TalkEventAnimator();

    public int EventID;                 //对话ID
    public Talk CurrentTalk;            //当前Talk
    /// <summary>
    /// Index of the next line to show, not of CurrentTalk; after showing line n it holds n+1.
    /// </summary>
    private int CurrentTalkCount = 0;    //当前Talk的ID


    public TalkEvent(int TID)
    {
        EventID = TID;
        CurrentTalkCount = 0;
        talk_DataList = DataToObject<Talk_Data>.GetDataListForMatch(p => p.TalkEventID == TID);

        for (int i = 0; i < talk_DataList.Count; i++)
        {
            talkList.Add(new Talk(talk_DataList[i]));
        }
        // Needs at least one matching row, otherwise indexing the empty list throws.
        CurrentTalk = talkList[CurrentTalkCount];

    }

    private Action TalkEndCallBack;
    /// <summary>
    /// 开始播放对话
    /// </summary>
    /// <param name="EndTalkAction">对话结束回调</param>
    public void Start_TalkAction(Action EndTalkAction)
    {
        // TalkEvent instances are cached and reused, so each start rewinds to the first line.
        CurrentTalkCount = 0;
        TalkEndCallBack = EndTalkAction;
    }
    private bool IsTalking = false;

    /// <summary>
    /// 对话跳转下一句
    /// </summary>
    public void Next_TalkAction(Action talk_complete_action)
    {
        //对话完成判定
        if (IsTalking == false )
        {
            if (CurrentTalkCount >= talkList.Count)
            {
                IsTalking = false;
                //对话完成了
                Singletone<UIManager>.Instance.DestoryWindowForName(UILayer.TalkLevel);
                if (TalkEndCallBack != null)
                {
                    TalkEndCallBack();
                }
                // Cleared so a further call after the end cannot run the same callback again.
                TalkEndCallBack = null;

                Singletone<AudioManager>.Instance.InterruptSpeakSound();
            }
            else
            {
                //跳转下一句对话
                CurrentTalk = talkList[CurrentTalkCount];
                Singletone<AudioManager>.Instance.PlaySpeak(CurrentTalk.Sound, CurrentTalk.Isloop);
                TalkEventAnimator.PlayTalkAnimation();
                if (talk_complete_action != null)
                {
                    talk_complete_action();
                }
                IsTalking = true;
                CurrentTalkCount += 1;

                // The flag is true when a new line begins; the false sent below marks a call that
                // arrived while the line was still talking.
                EventManager.SendEvent(EventTypeName.TalkPageView_Event, new object[] { CurrentTalk, true });

            }

        }
        else
        {
            IsTalking = false;
            EventManager.SendEvent(EventTypeName.TalkPageView_Event, new object[] { CurrentTalk, false });
        }
        Debug.Log(this.CurrentTalk.ContentText);
    }
    /// <summary>
    /// UI文字显示完成
    /// </summary>
    public void UIEndTalk()
    {
        // Lets the next Next_TalkAction call advance to a new line instead of only sending the
        // false flag.
        IsTalking = false;
    }

}
