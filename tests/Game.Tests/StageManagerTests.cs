/*
 * Inside one started game: the stage table, read through SaveWrite's decryption, links its stages
 * so the forward and back steps pass over the special stage and stop at the ends, and passing a
 * stage opens the next one and makes it current. A loaded save reaches the last stage, as current
 * and as CG stage, and its tutorial steps from an older, shorter table leave the new rows at
 * None; a special last stage ends the links and the CG steps. A talk plays the voice of the line
 * it shows.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StageManagerTests
{
    [Fact]
    public void LinksStepOverTheSpecialStageAndProgressOpensTheNext()
    {
        GameProcess.StartHere();
        StageManager stages = Singletone<StageManager>.Instance;

        Assert.Equal(4, stages.Stage_DataDic.Count);
        Assert.True(stages.Stage_DataDic[3].IsSpecial);
        Assert.Equal(4, stages.GetBackStage(stages.Stage_DataDic[2]).StageID);
        Assert.Equal(2, stages.GetForwardStage(stages.Stage_DataDic[4]).StageID);
        Assert.Equal(1, stages.GetForwardStage(stages.Stage_DataDic[1]).StageID);
        Assert.Equal(4, stages.GetBackStage(stages.Stage_DataDic[4]).StageID);
        Assert.Equal(StageStateType.LockUI, stages.Stage_DataDic[2].StageStateType);

        stages.CureentStage = stages.Stage_DataDic[1];
        stages.UpdateStageForGame();

        Assert.Equal(StageStateType.AllOpen, stages.Stage_DataDic[1].StageStateType);
        Assert.Equal(StageStateType.UnlockUI, stages.Stage_DataDic[2].StageStateType);
        Assert.Same(stages.Stage_DataDic[2], stages.CureentStage);
    }

    [Fact]
    public void ALoadedSaveReachesTheLastStageAndASpecialLastStageEndsTheLinks()
    {
        GameProcess.StartHere();
        StageManager stages = Singletone<StageManager>.Instance;
        Singletone<SaveLoad>.Instance.CurrentSaveObject.tutorials.Add(new Save_Tutorial { tutorialType = (int)TutorialType.Used });
        Singletone<TutorialManager>.Instance.SaveInit();
        Assert.Equal(TutorialType.Used, Singletone<TutorialManager>.Instance.TutorialList[0].tutorialType);
        Assert.Equal(TutorialType.None, Singletone<TutorialManager>.Instance.TutorialList[1].tutorialType);
        Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList.Add(new SaveStage
        { StageID = 4, StageState = (int)StageStateType.AllOpen, StageAttribute = (int)StageAttribute.Normal });

        stages.UpdateStageForSaveInit();
        Assert.Same(stages.Stage_DataDic[4], stages.CureentStage);
        stages.SetMaxCG_Stage();
        Assert.Same(stages.Stage_DataDic[4], stages.CG_Stage);

        stages.Stage_DataDic[4].ChangeStageAttribute(StageAttribute.Speical);
        Assert.Same(stages.Stage_DataDic[3], stages.GetBackStage(stages.Stage_DataDic[3]));
        stages.CG_Stage = stages.Stage_DataDic[3];
        Assert.True(stages.SpeicalStageIsPassed());
    }

    [Fact]
    public void TalkPlaysTheVoiceOfTheLineItShows()
    {
        GameProcess.StartHere();
        TalkEvent talk = new TalkEvent(1);
        talk.Start_TalkAction(null);
        talk.Next_TalkAction(null);
        talk.UIEndTalk();
        talk.Next_TalkAction(null);
        Assert.Equal("talk_2", GameMain.Instance.gameObject.GetComponents<AudioSource>()[2].clip.name);
    }
}
