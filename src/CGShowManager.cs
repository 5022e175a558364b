/*
 * Builds one CGShow per cutscene data record, restores each show's stage from the save, then plays
 * animations and sound for whichever show was last selected. Init must run before InitPlayerCG and
 * ChageCG. ChageCG sets m_CurrentCGShow, and every playback method after it reads that field, so
 * calling them before any ChageCG throws a NullReferenceException. Each stage's animation is
 * reached through CGAnimationPlayDic, keyed by CGState.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class CGShowManager : Singletone<CGShowManager>
{
    private List<CGAnimation_Data> cGAnimation_DataList = new List<CGAnimation_Data>();
    public List<CGShow> cGShows = new List<CGShow>();
  
    private CGShow m_CurrentCGShow;
    
    public void Init()
    {
        cGShows.Clear();

        cGAnimation_DataList = DataToObject<CGAnimation_Data>.GetDataAllList();
        for (int i = 0; i < cGAnimation_DataList.Count; i++)
        {
            CGShow show = new CGShow(); 
            show.cGAnimation_Data = cGAnimation_DataList[i];
            show.ID = cGAnimation_DataList[i].ID;
            show.talkEventID = cGAnimation_DataList[i].TalkEventID;
            show.InitCGInfo();
            cGShows.Add(show);        
        }
    }
    public void InitPlayerCG()
    {
        // With an empty save list every show starts at CGJT; otherwise shows with no matching save
        // entry keep the state they already had.
        if (Singletone<SaveLoad>.Instance.CurrentSaveObject.cGInforList.Count <= 0)
        {
            for (int n = 0; n < cGShows.Count; n++)
            {
                cGShows[n].m_cGState = CGState.CGJT;
            }
        }
        else
        {
            for (int i = 0; i < cGShows.Count; i++)
            {
                CGShow _cGShowItem = cGShows[i];
                // Entries are matched by talk event ID, and Find returns only the first match.
                var CgInfo = Singletone<SaveLoad>.Instance.CurrentSaveObject. cGInforList.Find(p => p.talkevent == _cGShowItem.talkEventID);
                if (CgInfo != null)
                {
                    // The saved CGStep integer is cast straight to the enum, so stored numbers
                    // must line up with CGState values.
                    _cGShowItem.m_cGState = (CGState)CgInfo.CGStep;
                }
            }
        }
    }
    public void ChageCG(int TalkEventID, SkeletonGraphic CGSP,Image STImage, Image Bg_Image)
    {
        Singletone<AudioManager>.Instance.PlaySound(AudioType.PageSwitch);
        // TalkEventID must belong to a loaded show; Find returns null otherwise.
        CGShow cgShow = cGShows.Find(p => p.talkEventID == TalkEventID);
        cgShow.RefreshObject(CGSP, STImage, Bg_Image);
        cgShow.RefreshData();
        m_CurrentCGShow = cgShow;
        // Each cutscene's music is chosen by combining AudioType.BGM with its CGName.
        Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM + m_CurrentCGShow.cGAnimation_Data.CGName);
    }

    //--换动画
    public void PlayCG(CGState BeforeState, CGState cGState)
    {
        // Both states must be keys in the dictionary; the old stage's loop is stopped before the
        // new one starts.
        m_CurrentCGShow.CGAnimationPlayDic[BeforeState].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[cGState].PlayAnimation();
    }
    public void ShowCG()
    {
        // Replays the stage stored on the show rather than one passed in.
        m_CurrentCGShow.CGAnimationPlayDic[m_CurrentCGShow.m_cGState].PlayAnimation();
    }    
    public void LockCurrentCGshowState()
    {       
        m_CurrentCGShow.ChangeCurrentCGshowState();
    }    
    public CGState GetCurrentState()
    {
        return m_CurrentCGShow.m_cGState;
    }
    public void InterruptDalyLoopCGSound()
    {
        // All five stages are looked up by key, so a show missing any of them throws
        // KeyNotFoundException.
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGJT].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGLT].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGCY].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGYT].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.ALLAnimaiton].InterruptPlayLoop();

    }
}
