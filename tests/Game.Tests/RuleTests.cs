/*
 * The level rules as typed play meets them: a box stops at the map's edge or another box and
 * follows a drag, a wall stops the player, gold is picked up and cracked floor falls in behind the
 * player, the guard chases and hits the player or dies under a pushed box, and the special stage
 * ends once its goals hold boxes.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Dumps the objects under the level root: units print as Name at (x,y), and map tiles as
    /// Name(x,y) without "at", as the pitfall check shows.
    /// </summary>
    const string Root = "show GameMain/LevelManager/LevelRoot";

    /// <summary>
    /// Each key is followed by a one-second wait, so Keys("A", "B") gives key A, wait 1, key B,
    /// wait 1.
    /// </summary>
    static IEnumerable<string> Keys(params string[] keys) => keys.SelectMany(k => new[] { "key " + k, "wait 1" });

    /// <summary>
    /// Wins stage 1 and opens the second stage through StageUI#2, the copy the win unlocked. It
    /// then presses Space three times, each with a wait, before any move.
    /// </summary>
    static readonly string[] ToStageTwo = PlayTests.WinStageOne.Concat(new[]
    {
        "click GameLevel/StageSelectPageView/Content/SelectPoint/StageUI#2/StageDSGameButton", "wait 1",
    }).Concat(Keys("Space", "Space", "Space")).ToArray();

    [Fact]
    public void BoxStopsAtTheEdgeAndFollowsADrag()
    {
        string output = GameProcess.Play(GameProcess.NewDataDir(), PlayTests.ToStageOne.Concat(new[]
        {
            "key RightArrow", "wait 1", "click HudLevel/TutorialPageView/BG/BG/Button", "wait 1",
            "key UpArrow", "wait 1", Root, "hold Space", "key DownArrow", "wait 1", "release Space", Root,
        }).ToArray());

        // The first dump shows UpArrow left the player on (1,1) and the box on (1,2), because the
        // box could not go past the edge. In the second, holding Space while moving down to (1,0)
        // drew the box along to (1,1).
        string pushed = GameProcess.OutputOf(output, Root, 1);
        Assert.Contains("Box(Clone) at (1,2)", pushed);
        Assert.Contains("Player(Clone) at (1,1)", pushed);
        string dragged = GameProcess.OutputOf(output, Root, 2);
        Assert.Contains("Box(Clone) at (1,1)", dragged);
        Assert.Contains("Player(Clone) at (1,0)", dragged);
    }

    [Fact]
    public void GoldIsPickedUpAndCrackedFloorFallsInBehindThePlayer()
    {
        // The two tutorial clicks close the pages open after the first move and after the Up move.
        // The Root shown before the Down/Right/Right moves and the one after them are the two
        // dumps read below.
        string output = GameProcess.Play(GameProcess.NewDataDir(), PlayTests.ToStageOne
            .Concat(Keys("RightArrow")).Concat(new[] { "click HudLevel/TutorialPageView/BG/BG/Button", "wait 1" })
            .Concat(Keys("RightArrow", "UpArrow")).Concat(new[] { "click HudLevel/TutorialPageView/BG/BG/Button", "wait 1", Root })
            .Concat(Keys("DownArrow", "RightArrow", "RightArrow")).Concat(new[] { Root }).Concat(Keys("RightArrow")).ToArray());

        Assert.DoesNotContain("BoxGold(Clone)", GameProcess.OutputOf(output, Root, 1));
        // The floor at (3,1) has become a pitfall behind the player, and the final RightArrow wins
        // the stage, as ACH_PASS_1 shows.
        Assert.Contains("MapPitfall(Clone)(3,1)", GameProcess.OutputOf(output, Root, 2));
        Assert.Contains("Achievement set: ACH_FRAGMENT_1", output);
        Assert.Contains("Achievement set: ACH_PASS_1", output);
    }

    [Fact]
    public void GuardChasesAndHitsThePlayerAndDiesUnderAPushedBox()
    {
        // Three Root dumps are taken: after the first five moves, after the loss and the 2.5 s
        // restart, and after six more rightward moves.
        string output = GameProcess.Play(GameProcess.NewDataDir(), ToStageTwo
            .Concat(Keys("UpArrow", "RightArrow", "RightArrow", "DownArrow", "RightArrow")).Concat(new[] { Root })
            .Concat(Keys("RightArrow", "RightArrow")).Concat(new[] { "show HudLevel/PlayEndPageView", "wait 2.5", Root })
            .Concat(Keys("RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow")).Concat(new[] { Root }).ToArray());

        // While the player stood at (2,2) the guard had reached (3,1); the two RightArrow moves
        // that follow end in LoseView.
        Assert.Contains("Boss(Clone) at (3,1)", GameProcess.OutputOf(output, Root, 1));
        Assert.Contains("Player(Clone) at (2,2)", GameProcess.OutputOf(output, Root, 1));
        Assert.Contains("HudLevel/PlayEndPageView/LoseView", output);
        // After the restart the guard is back at (5,1); in the last dump a box holds that cell and
        // the guard is no longer listed.
        Assert.Contains("Boss(Clone) at (5,1)", GameProcess.OutputOf(output, Root, 2));
        string pushed = GameProcess.OutputOf(output, Root, 3);
        Assert.DoesNotContain("Boss(Clone)", pushed);
        Assert.Contains("Box(Clone) at (5,1)", pushed);
    }

    [Fact]
    public void SpecialStageEndsWhenItsGoalsHoldBoxesAndTheNextStageStarts()
    {
        // ACH_KILL_2 is set on the way through stage 2. After its CG steps, the CG page's right
        // button starts stage 3, the special stage, where the moves are UpArrow and then two
        // RightArrow.
        string output = GameProcess.Play(GameProcess.NewDataDir(), ToStageTwo
            .Concat(Keys("RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "RightArrow", "RightArrow", "DownArrow"))
            .Concat(new[] { "wait 2", "hold Space", "wait 1.2", "release Space", "wait 0.5", "hold Space", "wait 1.2", "release Space", "wait 0.5",
                "hold Space", "wait 1.2", "release Space", "wait 0.5", "click TalkLevel/CGShowPageView/Point/Down/RightBtn", "wait 1",
                "show HudLevel/BattlePageView/LevelInfo", "key UpArrow", "wait 1", Root, "key RightArrow", "wait 1", "key RightArrow", "wait 2", "show HudLevel/BattlePageView/LevelInfo" })
            .ToArray());

        Assert.Contains("Achievement set: ACH_KILL_2", output);
        Assert.Contains("LevelName \"Level 3 - The Store Room\"", output);
        // Root occurs once in this run: UpArrow left the player at (0,0), under the second box at
        // (0,1).
        string blocked = GameProcess.OutputOf(output, Root);
        Assert.Contains("Box(Clone)#2 at (0,1)", blocked);
        Assert.Contains("Player(Clone) at (0,0)", blocked);
        Assert.Contains("Achievement set: ACH_PASS_3", output);
        // LevelInfo is shown once in WinStageOne and twice here, so nth 3 is the dump after the
        // last two moves, which passed stage 3 and started stage 4.
        Assert.Contains("LevelName \"Level 4 - The Gate\"", GameProcess.OutputOf(output, "show HudLevel/BattlePageView/LevelInfo", 3));
    }
}
