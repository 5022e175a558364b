/*
 * Inside one started game: the stage table, read through SaveWrite's decryption, links its stages
 * so the forward and back steps pass over the special stage and stop at the ends, and passing a
 * stage opens the next one and makes it current.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StageManagerTests
{
    [Fact]
    public void LinksStepOverTheSpecialStageAndProgressOpensTheNext()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", GameProcess.NewDataDir());
        new HostRunner().Start();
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
}
