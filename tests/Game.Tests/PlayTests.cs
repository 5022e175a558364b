/*
 * Stage 1 played from the title with typed input: to a win (achievement, autosave, CG page, stage
 * 2 opened once the CG steps are through), to a loss in the pitfall (the K key wins nothing, the
 * stage restarts and the replay opens the guide button), and restarted from the HUD's replay button.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Title start, a 3 s wait, the first stage's button, then two Space presses. In StoryTests'
    /// run, two advances carry the talk before stage 1 through to the level, so this sequence ends
    /// with stage 1 in play; the other test classes build on it.
    /// </summary>
    public static readonly string[] ToStageOne =
    {
        "click SceneLevel/GameStartPageView/Button", "wait 3",
        "click GameLevel/StageSelectPageView/Content/SelectPoint/StageUI/StageDSGameButton", "wait 1",
        "key Space", "wait 1", "key Space", "wait 1",
    };

    /// <summary>
    /// From the start cell, (0,1) as the replay test shows, five RightArrow moves win the stage,
    /// and the tutorial page is closed after the first one. The three rounds of holding Space for
    /// 1.2 s and releasing it pass the CG steps that follow the win.
    /// </summary>
    public static readonly string[] WinStageOne = ToStageOne.Concat(new[]
    {
        "key RightArrow", "wait 1", "click HudLevel/TutorialPageView/BG/BG/Button", "wait 1",
        "show HudLevel/BattlePageView/LevelInfo",
        "key RightArrow", "wait 1", "key RightArrow", "wait 1", "key RightArrow", "wait 1", "key RightArrow", "wait 2",
        "show TalkLevel",
        "hold Space", "wait 1.2", "release Space", "wait 0.5",
        "hold Space", "wait 1.2", "release Space", "wait 0.5",
        "hold Space", "wait 1.2", "release Space", "wait 0.5",
        "key Escape", "wait 1",
    }).ToArray();

    [Fact]
    public void StageOneIsWonFromTheTitle()
    {
        string dir = GameProcess.NewDataDir();
        // The trailing show GameLevel puts the stage-select dump last, so After below reads only
        // that dump.
        string output = GameProcess.Play(dir, WinStageOne.Concat(new[] { "show GameLevel" }).ToArray());

        Assert.Contains("LevelInfo/LevelName \"Level 1 - The Cellar\"", output);
        Assert.Contains("Achievement set: ACH_PASS_1", output);
        Assert.Contains("TalkLevel/CGShowPageView", output);
        Assert.True(File.Exists(Path.Combine(dir, "SaveData", "Save0.sav")));
        string stageSelect = GameProcess.After(output, "show GameLevel");
        // The first StageUI prints with no suffix and later copies with #n, so two matches mean
        // two stage buttons are listed: stage 1's and the one the win opened.
        Assert.Equal(2, Regex.Matches(stageSelect, "StageUI(#\\d)?/StageDSGameButton \\[DSGameButton\\]").Count);
    }

    [Fact]
    public void HudReplayPutsThePlayerBackOnTheStartCell()
    {
        string output = GameProcess.Play(GameProcess.NewDataDir(), ToStageOne.Concat(new[]
        {
            "key DownArrow", "wait 1", "show GameMain/LevelManager/LevelRoot",
            "click HudLevel/BattlePageView/RePlayBtn", "wait 1", "show GameMain/LevelManager/LevelRoot",
        }).ToArray());

        string restarted = GameProcess.After(output, "show GameMain/LevelManager/LevelRoot");
        // OutputOf with nth 1 takes the dump after DownArrow, which moved the player from (0,1) to
        // (0,0). After takes the dump after the replay, back at (0,1), and it holds a single
        // Player, so the first one is gone.
        Assert.Contains("Player(Clone) at (0,0)", GameProcess.OutputOf(output, "show GameMain/LevelManager/LevelRoot"));
        Assert.Contains("Player(Clone) at (0,1)", restarted);
        Assert.Single(Regex.Matches(restarted, "Player\\(Clone\\) at"));
    }

    [Fact]
    public void StepIntoThePitfallLosesAndRestartsTheStage()
    {
        string output = GameProcess.Play(GameProcess.NewDataDir(), ToStageOne.Concat(new[]
        {
            "show HudLevel/BattlePageView/GameGuide", "key K", "wait 1",
            "key DownArrow", "wait 1", "key RightArrow", "wait 1", "key RightArrow", "wait 1.2",
            "show HudLevel/PlayEndPageView", "wait 2", "show HudLevel",
        }).ToArray());

        // Before the restart the guide line ends right after its path, with no [DSGameButton] tag;
        // after the restart the same path carries the tag.
        Assert.Contains("HudLevel/BattlePageView/GameGuide\n", output);
        Assert.Contains("HudLevel/PlayEndPageView/LoseView", output);
        string restarted = GameProcess.After(output, "show HudLevel");
        Assert.DoesNotContain("PlayEndPageView", restarted);
        Assert.Contains("HudLevel/BattlePageView/GameGuide [DSGameButton]", restarted);
        Assert.DoesNotContain("ACH_PASS_1", output);
    }
}
