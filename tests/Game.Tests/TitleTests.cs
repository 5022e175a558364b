/*
 * The title screen from the start command: its buttons, load disabled with no save, and quit
 * asking through the message box (text 19000) before the program ends.
 */
using Xunit;

public class TitleTests
{
    [Fact]
    public void TitleShowsItsButtonsAndQuitAsksBeforeEnding()
    {
        string output = GameProcess.Play(GameProcess.NewDataDir(),
            "show SceneLevel", "click SceneLevel/GameStartPageView/Quit", "show MessageLevel",
            "click MessageLevel/MessagePageView/LeftBtn", "show");

        Assert.Contains("SceneLevel/GameStartPageView/Button [DSGameButton]", output);
        Assert.Contains("SceneLevel/GameStartPageView/SettingButton [DSGameButton]", output);
        Assert.Contains("SceneLevel/GameStartPageView/About/AboutButton [DSGameButton]", output);
        Assert.Contains("SceneLevel/GameStartPageView/LoadButton\n", output);
        Assert.Contains("MegContent \"Quit the game?\"", output);
        Assert.Contains("(the game quit)", output);
        Assert.DoesNotContain("> show\n", output);
    }
}
