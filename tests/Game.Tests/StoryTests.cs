/*
 * The story screens from the start command: the talk before stage 1, the paged game guide, and
 * the CG page and tutorial keeping their state through the autosave, a restart and the replay list.
 */
using System.Linq;
using Xunit;

public class StoryTests
{
    [Fact]
    public void TalkAdvancesLineByLineAndTheLevelStartsWhenItEnds()
    {
        // There is no wait between the stage click and the first show TalkLevel, so that dump
        // catches the first line still being typed. Mouse left moves to the second line, and Space
        // ends the talk.
        string output = GameProcess.Play(GameProcess.NewDataDir(),
            "click SceneLevel/GameStartPageView/Button", "wait 3",
            "click GameLevel/StageSelectPageView/Content/SelectPoint/StageUI/StageDSGameButton", "show TalkLevel",
            "wait 1", "show TalkLevel/TalkPageView/MoveTran", "mouse left", "wait 1", "show TalkLevel/TalkPageView/MoveTran",
            "key Space", "wait 1", "show");

        // The trailing newline keeps OutputOf off the longer show TalkLevel/TalkPageView/MoveTran
        // commands. In that dump the content starts with "Wh" but does not yet hold the end of the
        // line.
        string typing = GameProcess.OutputOf(output, "show TalkLevel\n");
        Assert.Contains("MoveTran/Name \"Mira\"", typing);
        Assert.Matches("MoveTran/Content \"Wh[^\"]*\"", typing);
        Assert.DoesNotContain("The door is on the far side.", typing);
        Assert.Contains("MoveTran/Content \"Where am I? The door is on the far side.\"", output);
        string second = GameProcess.After(output, "show TalkLevel/TalkPageView/MoveTran");
        Assert.Contains("MoveTran/Content \"Watch your step, the floor is weak here.\"", second);
        // Searching for "show" plus a newline picks the bare final show, which dumps the whole
        // scene.
        string level = GameProcess.After(output, "show\n");
        Assert.DoesNotContain("TalkPageView", level);
        Assert.Contains("LevelName \"Level 1 - The Cellar\"", level);
    }

    [Fact]
    public void GuidePagesStayWithinTheGuideAndEscapeClosesIt()
    {
        // GameTech opens the guide, RightDG moves one page on, and Escape closes the guide.
        string output = GameProcess.Play(GameProcess.NewDataDir(), PlayTests.ToStageOne.Concat(new[]
        {
            "click HudLevel/BattlePageView/GameTech", "wait 1", "show HudLevel/GameGuidePageView",
            "click HudLevel/GameGuidePageView/BG/RightTran/DetailGuidePlane/RightDG", "show HudLevel/GameGuidePageView/BG/RightTran",
            "key Escape", "wait 1", "show HudLevel",
        }).ToArray());

        Assert.Contains("DetailGuideTitle \"Moving\"", output);
        string second = GameProcess.After(output, "show HudLevel/GameGuidePageView/BG/RightTran");
        Assert.Contains("DetailGuideTitle \"Cracked floor\"", second);
        // On the second page LeftDG is a button and RightDG is not, so paging stops there.
        Assert.Contains("DetailGuidePlane/LeftDG [DSGameButton]", second);
        Assert.DoesNotContain("RightDG [DSGameButton]", second);
        Assert.DoesNotContain("GameGuidePageView", GameProcess.After(output, "show HudLevel"));
    }

    [Fact]
    public void CgStateAndUsedTutorialStepsAreKeptAfterARestart()
    {
        string dir = GameProcess.NewDataDir();
        // The first run wins stage 1 with every click finding its object, and on this first pass
        // the CG page lists SwitchAniBtn as a button.
        string first = GameProcess.Play(dir, PlayTests.WinStageOne);
        Assert.DoesNotContain("click: no object", first);
        Assert.Contains("CGShowPageView/Point/Down/SwitchAniBtn [LangClickDSButton]", first);

        // The second run on the same folder loads the autosave and opens the replay list. It
        // replays stage 1 and makes the five RightArrow moves to the CG page, with no tutorial
        // click.
        string second = GameProcess.Play(dir,
            "click SceneLevel/GameStartPageView/LoadButton", "wait 1",
            "click SceneLevel/SaveInfomationPageView/RightBottom/LoadBtn", "click MessageLevel/MessagePageView/LeftBtn", "wait 4",
            "click GameLevel/StageSelectPageView/RestPlayDSGameButton", "wait 1", "show GameLevel/SelectResetPlayStagePageView",
            "click GameLevel/SelectResetPlayStagePageView/StageContent/1/StageDSGameButton", "wait 1",
            "key RightArrow", "wait 1", "show HudLevel",
            "key RightArrow", "wait 1", "key RightArrow", "wait 1", "key RightArrow", "wait 1", "key RightArrow", "wait 2",
            "show TalkLevel/CGShowPageView/Point");

        Assert.Contains("StageContent/4/Text \"4\"", second);
        // The tutorial used in the first run does not appear after the first move of the replay.
        Assert.DoesNotContain("TutorialPageView", GameProcess.After(second, "show HudLevel"));
        string cg = GameProcess.After(second, "show TalkLevel/CGShowPageView/Point");
        // On the replayed CG page YTBtn is a button and SwitchAniBtn no longer is, so the CG state
        // was read back from the save.
        Assert.Contains("Point/Right/YTBtn [DSGameButton]", cg);
        Assert.DoesNotContain("SwitchAniBtn [LangClickDSButton]", cg);
    }
}
