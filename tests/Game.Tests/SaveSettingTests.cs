/*
 * Save slots and settings from the start command with typed input: a game saved to slot 1 from
 * the settings and loaded after a restart, slot 1 deleted and the autosave's deletion refused,
 * volume and language kept after a restart, and the Escape/Tab bindings in a level and on the
 * stage select.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SaveSettingTests
{
    /// <summary>
    /// This is the path prefix of the settings page's save panel, shared by the slot's save button
    /// and the execute button.
    /// </summary>
    const string Slot = "SystemLevel/SettingPageView/Right/SavePlane/";
    /// <summary>
    /// LeftBtn confirms the message box in each flow here; RightBtn declines leaving a level, and
    /// MiddleBtn answers the autosave refusal.
    /// </summary>
    const string Ok = "click MessageLevel/MessagePageView/LeftBtn";
    /// <summary>
    /// Tab opens the settings page, and its save panel saves to the first slot. The message box is
    /// dumped before it is confirmed, so the tests can read its prompt.
    /// </summary>
    static readonly string[] SaveToSlotOne =
    {
        "key Tab", "wait 0.5", "click SystemLevel/SettingPageView/Left/SavePlaneBtn",
        "click " + Slot + "SaveObjTran/SaveFileUI/SaveBtn", "click " + Slot + "ExcuteSaveBtn",
        "show MessageLevel", Ok, "wait 1",
    };
    /// <summary>
    /// From the title's load page, this picks the first entry listed under SaveObjTran, which reads
    /// Save_1.
    /// </summary>
    static readonly string[] OpenSlotOne =
    {
        "click SceneLevel/GameStartPageView/LoadButton", "wait 1",
        "click SceneLevel/SaveInfomationPageView/SaveObjTran/SaveFileUI/LoadBtn",
    };

    [Fact]
    public void GameSavedToSlotOneLoadsWithItsProgressAfterRestart()
    {
        string dir = GameProcess.NewDataDir();
        string first = GameProcess.Play(dir, PlayTests.WinStageOne.Concat(SaveToSlotOne).ToArray());
        Assert.Contains("MegContent \"Save the game to this slot?\"", first);
        Assert.True(File.Exists(Path.Combine(dir, "SaveData", "Save1.sav")));

        // The same data folder still holds Save1.sav, so the second process loads it through the
        // bottom LoadBtn and a confirmation. The 4 s wait covers the load before the stage select
        // is dumped.
        string second = GameProcess.Play(dir, OpenSlotOne.Concat(new[]
        {
            "show SceneLevel/SaveInfomationPageView", "click SceneLevel/SaveInfomationPageView/RightBottom/LoadBtn",
            "show MessageLevel", Ok, "wait 4", "show GameLevel",
        }).ToArray());
        Assert.Contains("SaveFileUI/LoadBtn/Text \"Save_1\"", second);
        Assert.Contains("MegContent \"Load this save?\"", second);
        string stageSelect = GameProcess.After(second, "show GameLevel");
        // Two stage buttons, as after the win in the first run, show that the progress came back
        // with the save.
        Assert.Equal(2, Regex.Matches(stageSelect, "StageUI(#\\d)?/StageDSGameButton \\[DSGameButton\\]").Count);
    }

    [Fact]
    public void SlotOneIsDeletedAfterConfirmationAndTheAutosaveIsNot()
    {
        string dir = GameProcess.NewDataDir();
        // Saves from the stage select without playing, then returns to the title with Escape and a
        // confirm, and deletes slot 1. Next it picks the autosave through the page's own LoadBtn
        // and asks to delete it, which only brings the refusal.
        string output = GameProcess.Play(dir, new[] { "click SceneLevel/GameStartPageView/Button", "wait 3" }
            .Concat(SaveToSlotOne).Concat(new[] { "key Escape", "wait 0.5", Ok, "wait 2" }).Concat(OpenSlotOne).Concat(new[]
            {
                "click SceneLevel/SaveInfomationPageView/RightBottom/DeletSaveBtn", "show MessageLevel", Ok, "wait 0.5",
                "click SceneLevel/SaveInfomationPageView/LoadBtn", "click SceneLevel/SaveInfomationPageView/RightBottom/DeletSaveBtn",
                "show MessageLevel", "click MessageLevel/MessagePageView/MiddleBtn", "show SceneLevel/SaveInfomationPageView/SaveObjTran",
            }).ToArray());

        Assert.Contains("MegContent \"Delete this save?\"", output);
        Assert.Contains("MegContent \"The autosave cannot be deleted.\"", output);
        // No slot entry is left under SaveObjTran. On disk Save1.sav is gone, while Save0.sav, the
        // autosave, remains.
        Assert.DoesNotContain("SaveFileUI", GameProcess.After(output, "show SceneLevel/SaveInfomationPageView/SaveObjTran"));
        Assert.False(File.Exists(Path.Combine(dir, "SaveData", "Save1.sav")));
        Assert.True(File.Exists(Path.Combine(dir, "SaveData", "Save0.sav")));
    }

    [Fact]
    public void VolumeAndChineseAreKeptAfterRestart()
    {
        string dir = GameProcess.NewDataDir();
        const string Settings = "click SceneLevel/GameStartPageView/SettingButton";
        // MusicLeft and LanguageLeft are clicked once each, then the page is closed. The label
        // shows 中文 at once, and GameOption.json is written to the data folder.
        string first = GameProcess.Play(dir, Settings, "wait 0.5",
            "click SystemLevel/SettingPageView/Right/SoundPlane/SoundBG/MusicPlane/MusicLeft",
            "click SystemLevel/SettingPageView/Left/LanguagePlaneBtn",
            "click SystemLevel/SettingPageView/Right/LanguagePlane/LanguageBG/LanguageLeft",
            "show SystemLevel", "click SystemLevel/SettingPageView/BG/ClosePageBtn", "wait 0.5");
        Assert.Contains("LanguageLabel \"中文\"", first);
        Assert.True(File.Exists(Path.Combine(dir, "GameOption.json")));

        // A new process on the same folder shows music label 90 with slider 0.9, and the quit
        // prompt comes in Chinese, so both settings were read back.
        string second = GameProcess.Play(dir, Settings, "wait 0.5", "show SystemLevel",
            "click SystemLevel/SettingPageView/Left/Quit", "show MessageLevel");
        Assert.Contains("MusicLabel \"90\"", second);
        Assert.Contains("MusicSlider [Slider 0.9]", second);
        Assert.Contains("MegContent \"是否关闭游戏？\"", second);
    }

    [Fact]
    public void EscapeAndTabInALevelAndBackToTheTitle()
    {
        // In the level, Escape asks to leave and RightBtn declines, then Tab opens settings and
        // Escape closes them. Escape and Ok then leave to the stage select, where Escape and Ok
        // return to the title.
        string output = GameProcess.Play(GameProcess.NewDataDir(), PlayTests.ToStageOne.Concat(new[]
        {
            "key Escape", "wait 0.5", "show MessageLevel", "click MessageLevel/MessagePageView/RightBtn", "wait 0.5",
            "key Tab", "wait 0.5", "show SystemLevel", "key Escape", "wait 0.5", "show SystemLevel",
            "key Escape", "wait 0.5", Ok, "wait 2", "show HudLevel", "key Escape", "wait 0.5", "show MessageLevel", Ok, "wait 2",
            "show SceneLevel",
        }).ToArray());

        Assert.Contains("MegContent \"Leave this level?\"", output);
        Assert.Contains("SystemLevel/SettingPageView\n", output);
        // This exact match means the second SystemLevel dump printed only its root line before the
        // next prompt.
        Assert.Contains("> show SystemLevel\nSystemLevel\n>", output);
        // After leaving the level, the HUD no longer holds the battle page.
        Assert.DoesNotContain("BattlePageView", GameProcess.After(output, "show HudLevel"));
        Assert.Contains("MegContent \"Go back to the title screen?\"", output);
        Assert.Contains("SceneLevel/GameStartPageView/Button [DSGameButton]", GameProcess.After(output, "show SceneLevel"));
    }
}
