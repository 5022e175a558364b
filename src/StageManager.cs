/*
 * Keeps every stage in a dictionary keyed by stage ID. Init builds it from the Stage_Data table,
 * links each stage to its neighbours, unlocks the first stage and marks special or hidden ones,
 * then applies saved progress, so the save object must be loaded before Init runs.
 * UpdateStageForGame moves progress forward after a stage is passed. The forward and back lookups
 * step over special stages, and EnterStage restarts a paused level with the current stage. Setting
 * the CG stage also moves the current stage.
 */
using System.Collections.Generic;

public class StageManager : Singletone<StageManager>
{

    /// <summary>
    /// Keyed by StageID. The lookups below index it with ID ± 1 and with loop counters starting at
    /// 1, so they expect IDs to run 1, 2, 3 and so on without gaps.
    /// </summary>
    public Dictionary<int, Stage> Stage_DataDic = new Dictionary<int, Stage>();    //关卡列表

    private Stage CGstage;                                                         //当前全CG关卡
    /// <summary>
    /// Setting the CG stage also makes it the current stage, so SetMaxCG_Stage moves both.
    /// </summary>
    public Stage CG_Stage { get { return CGstage; } set { CGstage = value;currentStage = value; } }

    private Stage currentStage;                                                    //当前通关关卡
    public Stage CureentStage { get { return currentStage; } set { currentStage = value; } }



    public void Init()
    {
        Stage_DataDic.Clear();
        // A blank Stage stands as current until saved progress or a later advance replaces it.
        currentStage = new Stage();//第一关

        List<Stage_Data> dataList = DataToObject<Stage_Data>.GetDataAllList();
        for (int i = 0; i < dataList.Count; i++)
        {
            Stage tepStage = new Stage();
            tepStage.StageID = dataList[i].ID;
            tepStage.TalkEventID = dataList[i].TalkEventID;
            tepStage.TalkEventID2 = dataList[i].TalkEventID2;
            // Null when no CG show uses this stage's TalkEventID.
            tepStage.CGShow = Singletone<CGShowManager>.Instance.cGShows.Find(p => p.talkEventID == tepStage.TalkEventID);
            tepStage.stage_Data = dataList[i];

            // Only the first row starts unlocked. It never gets an attribute, and for later rows
            // special wins over hidden when both flags are 1.
            if (i == 0)
            {
                tepStage.ChageStageState(StageStateType.UnlockUI);
            }
            else
            {
                if (dataList[i].SpecialLevel == 1)
                {
                    tepStage.ChangeStageAttribute(StageAttribute.Speical);
                }
                else if(dataList[i].HideLevel == 1)
                {
                    tepStage.ChangeStageAttribute(StageAttribute.Hide);
                }

            }
            if (i > 0)
            {
                // Links to the previous ID, which must already be in the dictionary; rows out of
                // order or with a gap throw KeyNotFoundException here.
                tepStage.ForwardStage = Stage_DataDic[tepStage.StageID - 1];
                tepStage.ForwardStage.BackStage = tepStage;
            }
            tepStage.IsOpenSkipMessage = dataList[i].OpenSkipStageCount > 0 ? true : false;
            tepStage.InitIsGold();
            Stage_DataDic.Add(dataList[i].ID, tepStage);
        }

        // Saved progress is applied last so it overrides the defaults set above.
        UpdateStageForSaveInit();
    }

    /// <summary>
    /// Returns the ID of the CG animation sharing the stage's TalkEventID as a string, or the
    /// special-stage head image path when no such animation exists.
    /// </summary>
    public string GetPassStageSaveImageForStart(int ID)
    {
        var stagedata = DataToObject<Stage_Data>.GetDataForID(ID);
        CGAnimation_Data cGAnimation_Data = DataToObject<CGAnimation_Data>.GetDataForMatch(p => p.TalkEventID == stagedata.TalkEventID); 
        if (cGAnimation_Data != null)
        {
            return cGAnimation_Data.ID.ToString();
        }
        return ResourcePath.StageHeadRole_Special;
    }
    public Dictionary<int,Stage> GetAllStage()
    {
        return Stage_DataDic;
    }
    public void UpdateStageForSaveInit()
    {
        // Each saved entry overwrites state, attribute and skip flag of the stage with its
        // StageID. A saved skip value of 0 turns the flag on and any other value turns it off.
        for (int i = 0; i < Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList.Count; i++)
        {
            Stage_DataDic[Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageID].StageStateType = (StageStateType)Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageState;
            Stage_DataDic[Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageID].StageAttribute = (StageAttribute)Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageAttribute;
            Stage_DataDic[Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageID].IsOpenSkipMessage = Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].IsOpenSkipMessage == 0 ? true : false;
        }
        // Later IDs overwrite earlier ones, so the current stage ends as the highest-numbered
        // stage, the last one included, whose state is at least UnlockUI.
        for (int i = 1; i <= Stage_DataDic.Count; i++)
        {
            if (Stage_DataDic[i].StageStateType >= StageStateType.UnlockUI)
            {
                CureentStage = Stage_DataDic[i];
            }
        }


    }

    /// <summary>
    /// Marks the current stage AllOpen. If a stage with the next ID exists, that stage is unlocked,
    /// a hidden-with-UI stage turns Normal, and it becomes current. Example: with 10 stages and
    /// current 10, 10 &gt;= 11 fails and the current stage stays.
    /// </summary>
    public void UpdateStageForGame()
    {
        currentStage.ChageStageState(StageStateType.AllOpen);
        if (Stage_DataDic.Count >= currentStage.StageID + 1)
        {
            Stage tepStage = Stage_DataDic[currentStage.StageID + 1];
            tepStage.ChageStageState(StageStateType.UnlockUI);
            if (tepStage.IsHideWithUI)
            {
                tepStage.ChangeStageAttribute(StageAttribute.Normal);
            }
            CureentStage = tepStage;
        }
    }

    /// <summary>
    /// Steps back one ID, or two when the previous stage is special; stage 1 returns itself.
    /// Example: from 5 with stage 4 special, the result is stage 3.
    /// </summary>
    public Stage GetForwardStage(Stage _stage)
    {
        if (_stage.StageID > 1)
        {
            Stage tempStage = Singletone<StageManager>.Instance.Stage_DataDic[_stage.StageID - 1];
            if (tempStage.IsSpecial)
            {
                tempStage = Singletone<StageManager>.Instance.Stage_DataDic[_stage.StageID - 2];
            }
            return tempStage;
        }
        else
        {
            return _stage;
        }
    }

    /// <summary>
    /// Mirror of GetForwardStage: returns the next ID, or the one after it when the next is
    /// special. The stage whose ID equals the count returns itself.
    /// </summary>
    public Stage GetBackStage(Stage _stage)
    {
        if (_stage.StageID < Singletone<StageManager>.Instance.Stage_DataDic.Count)
        {
            Stage tempStage = Singletone<StageManager>.Instance.Stage_DataDic[_stage.StageID + 1];
            if (tempStage.IsSpecial)
            {
                // A special last stage has nothing after it, so the stage returns itself.
                tempStage = tempStage.BackStage ?? _stage;
            }
            return tempStage;
        }
        else
        {
            return _stage;
        }
    }


    /// <summary>
    /// 进入关卡战斗
    /// </summary>
    public void EnterStage()
    {
        Singletone<AudioManager>.Instance.PlaySound(AudioType.RefreshLevel);
        // The restart runs only while the level is in play; otherwise only the sound plays.
        if (Singletone<LevelManager>.Instance.m_PlayState == PlayState.Progressing)
        {
            Singletone<LevelManager>.Instance.PlayEnd();

            Singletone<LevelManager>.Instance.LevelEnd();
            // The window is closed unless its current page is the battle page, so the battle view
            // is kept for the new game.
            if (Singletone<UIManager>.Instance.m_WindowBase.CurrentPageData.PageName != EventTypeName.BattlePageView_Event)
            {
                Singletone<UIManager>.Instance.CloseWindow();
            }

            Singletone<LevelManager>.Instance.StartGame(Singletone<StageManager>.Instance.CureentStage.StageID);

            Singletone<LevelManager>.Instance.AddReplay();
        }
    }

    //存档获取关卡CG关卡
    public void SetMaxCG_Stage()
    {
        // Ends with the highest ID, the last one included, that is at least AllOpen and has a CG
        // show. If none matches, CG_Stage and the current stage are left unchanged.
        for (int i = 1; i <= Stage_DataDic.Count; i++)
        {
            if (Stage_DataDic[i].StageStateType >= StageStateType.AllOpen && Stage_DataDic[i].CGShow != null )
            {
                CG_Stage = Stage_DataDic[i];
            }
        }
    }
    /// <summary>
    /// True when the stage after the CG stage is special and at least AllOpen while the stage
    /// after that is still below UnlockUI. CG_Stage must be set before this is called.
    /// </summary>
    public bool SpeicalStageIsPassed()
    {
        if (Singletone<StageManager>.Instance.CGstage.BackStage != null && Singletone<StageManager>.Instance.CGstage.BackStage.IsSpecial && Singletone<StageManager>.Instance.CGstage.BackStage.StageStateType >= StageStateType.AllOpen
            && (Singletone<StageManager>.Instance.CGstage.BackStage.BackStage == null || Singletone<StageManager>.Instance.CGstage.BackStage.BackStage.StageStateType < StageStateType.UnlockUI))
        {
            return true;
        }
        return false;
    }

}
