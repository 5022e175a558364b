/*
 * Creates one TalkEvent per distinct TalkEventID and runs one of them at a time as
 * CurrentTalkEvent. EnterTalkState opens or stacks the talk page, wraps the caller's callback with
 * page cleanup, and shows the first line. Further lines come from Next_Step_Talk, which Update
 * calls on mouse click or Space while IsRunTalking is true and the talk window is on top.
 * Advancing is held back while a CG animation plays, tracked by isCGplaying.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalkManager : Singletone<TalkManager> {

    /// <summary>
    /// 显示组件字典
    /// </summary>
    private Dictionary<TalkShow, Animator> TalkShowCompentDic = new Dictionary<TalkShow, Animator>();
    /// <summary>
    /// 对话字典
    /// </summary>
    private Dictionary<int, TalkEvent> TalkEventDic = new Dictionary<int, TalkEvent>();


    /// <summary>
    /// 对话立绘Spine渲染器
    /// </summary>
    public SkeletonGraphic m_SkeletonGraphic;


    /// <summary>
    /// Set by Talk.Play and cleared when its animation completes; while true, Next_Step_Talk does
    /// nothing.
    /// </summary>
    public bool isCGplaying = false;
    public bool IsRunTalking=false;


    public TalkEvent CurrentTalkEvent;

    public void Init()
    {
        List<Talk_Data> EventlistD = DataToObject<Talk_Data>.GetDataAllList();
        for (int i=0;i< EventlistD.Count;i++)
        {

            // Several rows share one event ID. The check keeps one TalkEvent per ID, and that
            // TalkEvent loads all rows for its ID itself.
            if (!TalkEventDic.ContainsKey(EventlistD[i].TalkEventID))
            {
                TalkEvent tempEvent = new TalkEvent(EventlistD[i].TalkEventID);
                TalkEventDic.Add(tempEvent.EventID, tempEvent);
            }
        }
    }
    /// <summary>
    /// 进入对话状态
    /// </summary>
    /// <param name="TalkEventID">对话ID</param>
    /// <param name="IsClosePreOne">是否关闭之前的页面</param>
    /// <param name="CompleteCallBack">对话结束回调</param>
    public void EnterTalkState(int TalkEventID, bool IsClosePreOne, Action CompleteCallBack)
    {
        if (TalkEventDic.ContainsKey(TalkEventID))
        {
            CurrentTalkEvent = TalkEventDic[TalkEventID];
        }
        else
        {
            // An unknown ID still completes: the callback runs at once and no page is opened.
            if (CompleteCallBack != null)
            {
                CompleteCallBack();
            }
            return;
        }


        Action action = () =>
        {
        };
        // IsClosePreOne replaces the current page with the talk page. Otherwise the page is added
        // on top and closed again when the dialogue ends.
        if (IsClosePreOne)
        {
            Singletone<UIManager>.Instance.OpenTalkPage(action);
        }else
        {
            Singletone<UIManager>.Instance.AddTalkPage(action);
        }

        CurrentTalkEvent.Start_TalkAction(() =>
        {
            IsRunTalking = false;
            if (!IsClosePreOne)
            {
                Singletone<UIManager>.Instance.CloseTalkPage();
            }
            if (CompleteCallBack != null)
            {
                CompleteCallBack();
            }
        }
        );

        // Shows the first line right away, so the player's first input acts on a line already on
        // screen.
        Next_Step_Talk();
    }
    /// <summary>
    /// 获取UI显示控件
    /// </summary>
    public void GetShowCompent()
    {
      
    }
    /// <summary>
    /// 下一句对话
    /// </summary>
    public void Next_Step_Talk()
    {
        if (!isCGplaying)
        {
            CurrentTalkEvent.Next_TalkAction(() => { });
        }
        
    }
    public void Update()
    {
        if (IsRunTalking == true )
        {
           
            // Input only counts while the top window is the talk window, so clicks on other
            // windows do not advance the dialogue.
            if (Singletone<UIManager>.Instance.m_WindowBase is TalkWindow)
            {
                #region 鼠标和键盘事件
                if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
                {
                    Next_Step_Talk();
                }
                #endregion
            }
        }
    }

    public void InitTalkPageSpine()
    {
   
    }

    /// <summary>
    /// 播放对话动画
    /// </summary>
    /// <param name="AniamtionName"></param>
    public void PlayeTalkAnimation(string AniamtionName)
    {
        if (m_SkeletonGraphic != null)
        {
            m_SkeletonGraphic.AnimationState.ClearTracks();
            m_SkeletonGraphic.AnimationState.SetAnimation(0, AniamtionName, false);
        }
    }

}
