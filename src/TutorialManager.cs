/*
 * Keeps tutorial steps built from table data, applies their saved state and writes that state back
 * into a save object. OpenTutorial, given a tile, opens the tutorial page for unused steps placed
 * on that tile for the current stage. CloseTutorial marks every step sharing the current step ID
 * as used, and SkipToturial marks the whole phase used. Init must run before SaveInit, which fills
 * states into the list that Init built.
 */
using Game.Data;
using Spine;
using System.Collections.Generic;

public class TutorialManager :Singletone<TutorialManager>
{
    private List<Tutorial> tutorialList = new List<Tutorial>();
    public List<Tutorial> TutorialList { get { return tutorialList; } }

    private Tutorial m_CurrentTutorial;
    public Tutorial CurrentTutorial { get { return m_CurrentTutorial; } }

    private bool m_IsTutorial;
    public bool IsTutorial { get { return m_IsTutorial; } }


    //缓存教学步骤数据
    public void Init()
    {
        List<Tutorial_Data> tutorial_Datas = DataToObject<Tutorial_Data>.GetDataAllList();
        for (int i = 0; i < tutorial_Datas.Count; i++)
        {
            Tutorial tutorial = new Tutorial();
            tutorial.ID = tutorial_Datas[i].ID;
            tutorial.TutorialPhase = tutorial_Datas[i].TutorialPhase;
            tutorial.Tutorial_Step_ID = tutorial_Datas[i].TutorialStepID;
            tutorial.Tutorial_X = tutorial_Datas[i].Tutorial_X;
            tutorial.Tutorial_Y = tutorial_Datas[i].Tutorial_Y;
            tutorialList.Add(tutorial);
        }
    }

    //存档初始化
    public void SaveInit()
    {
        // Saved entries are matched by position, not by ID; table rows past the end of an older
        // saved list start as None.
        if (Singletone<SaveLoad>.Instance.CurrentSaveObject.tutorials.Count > 0)
        {
            for (int i = 0; i < tutorialList.Count; i++)
            {
                tutorialList[i].tutorialType = i < Singletone<SaveLoad>.Instance.CurrentSaveObject.tutorials.Count ? (TutorialType)Singletone<SaveLoad>.Instance.CurrentSaveObject.tutorials[i].tutorialType : TutorialType.None;
            }
        }
        else
        {
            // With no saved tutorials, every step starts as None.
            for (int i = 0; i < tutorialList.Count; i++)
            {
                tutorialList[i].tutorialType = TutorialType.None;
            }
        }
    }

    //存档保存
    public void SaveTutorial(SaveObject saveObject)
    {
        // Cleared first, so the save holds exactly one entry per step.
        saveObject.tutorials.Clear();
        for (int i = 0; i < tutorialList.Count; i++)
        {
            Save_Tutorial save_Tutorial = new Save_Tutorial();
            save_Tutorial.ID = tutorialList[i].ID;
            save_Tutorial.TutorialPhase = tutorialList[i].TutorialPhase;
            save_Tutorial.Tutorial_Step_ID = tutorialList[i].Tutorial_Step_ID;
            save_Tutorial.tutorialType = (int)tutorialList[i].tutorialType;
            save_Tutorial.Tutorial_X = tutorialList[i].Tutorial_X;
            save_Tutorial.Tutorial_Y = tutorialList[i].Tutorial_Y;
            saveObject.tutorials.Add(save_Tutorial);
        }
    }

   

    /// <summary>
    /// 打开教学图片
    /// </summary>
    public void OpenTutorial(int X, int Y)
    {
        for (int i = 0; i < tutorialList.Count; i++)
        {
            // A step matches when it is on this tile, is not yet Used, and its phase equals the
            // current stage ID. If several match, a page is added for each and the last one stays
            // current.
            if (tutorialList[i].Tutorial_X == X && tutorialList[i].Tutorial_Y == Y&&
                tutorialList[i].tutorialType!=TutorialType.Used && Singletone<StageManager>.Instance.CureentStage.StageID==tutorialList[i].TutorialPhase)
            {
                m_CurrentTutorial = tutorialList[i];
                Singletone<UIManager>.Instance.AddPage<TutorialPageView, NoAnimationPageControl>();
                m_IsTutorial = true;
            }
        }
    }

    /// <summary>
    /// 关闭教学界面
    /// </summary>
    public void CloseTutorial()
    {
        for (int i = 0; i < tutorialList.Count; i++)
        {
            // With no current tutorial, nothing is marked, but the flag is still cleared.
            if (m_CurrentTutorial!=null && m_CurrentTutorial.Tutorial_Step_ID == tutorialList[i].Tutorial_Step_ID)
            {
                tutorialList[i].tutorialType = TutorialType.Used;
            }
        }
        m_IsTutorial = false;
    }

    public void SkipToturial()
    {
        // Requires a current tutorial, so OpenTutorial must have matched a step before skipping.
        m_CurrentTutorial.tutorialType = TutorialType.Used;
        for (int i = 0; i < tutorialList.Count; i++)
        {
            if (tutorialList[i].TutorialPhase== m_CurrentTutorial.TutorialPhase)
            {
                tutorialList[i].tutorialType = TutorialType.Used;
            }
        }
        m_IsTutorial = false;
    }
}
