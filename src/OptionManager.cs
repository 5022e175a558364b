/*
 * Holds the player's options: the three volumes, window or full screen, the resolution and the
 * language. StartOptionProgress reads them once from GameOption.json under the data folder
 * (defaults when there is none) and applies them; PlayerGameOptionSave writes them back. The
 * Fix/Switch methods change one option, apply it and ask the settings page to show it again.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public class GameResolution
{
    public string Name;
    public int Width;
    public int Height;
}

public class GameOption
{
    public float BGMPoint = 1;
    public float SoundPoint = 1;
    public float SpeakPoint = 1;
    /// <summary>
    /// 0 is full screen, 1 is a window.
    /// </summary>
    public int IsWindow;
    public int ResulutionCount;
    public int LanguageCount;

    public List<GameResolution> ResolutionList = new List<GameResolution>
    {
        new GameResolution { Name = "1280x720", Width = 1280, Height = 720 },
        new GameResolution { Name = "1600x900", Width = 1600, Height = 900 },
        new GameResolution { Name = "1920x1080", Width = 1920, Height = 1080 },
    };

    /// <summary>
    /// Text IDs of the language names, in the order of LocalizationManager's text files.
    /// </summary>
    public List<int> LanguageList = new List<int> { 14001, 14002 };

    /// <summary>
    /// Puts the options in force: volumes, screen and language.
    /// </summary>
    public void LoadOptionInfor()
    {
        Singletone<AudioManager>.Instance.SetVolume();
        Singletone<OptionManager>.Instance.Resolution();
        Singletone<OptionManager>.Instance.Language();
    }
}

public class OptionManager : Singletone<OptionManager>
{
    public GameOption CurrentOption;

    private string OptionPath
    {
        get { return Application.persistentDataPath + "/GameOption.json"; }
    }

    public void StartOptionProgress()
    {
        if (CurrentOption != null)
        {
            return;
        }
        CurrentOption = File.Exists(OptionPath) ? JsonMapper.ToObject<GameOption>(File.ReadAllText(OptionPath)) : new GameOption();
        CurrentOption.LoadOptionInfor();
    }

    public void EndOptionHandle()
    {
        CurrentOption.LoadOptionInfor();
    }

    public void PlayerGameOptionSave()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(OptionPath, JsonMapper.ToJson(CurrentOption));
    }

    public void Resolution()
    {
        GameResolution resolution = CurrentOption.ResolutionList[CurrentOption.ResulutionCount];
        Screen.SetResolution(resolution.Width, resolution.Height, CurrentOption.IsWindow == 0);
    }

    public void FixWindow(int isWindow)
    {
        CurrentOption.IsWindow = isWindow;
        Resolution();
    }

    public void SwitchResolution(int index)
    {
        CurrentOption.ResulutionCount = index;
        Resolution();
        EventManager.SendEvent(EventTypeName.SettingPageView_Event);
    }

    public void Language()
    {
        if (LocalizationManager.Instance.CurrentLanguage != CurrentOption.LanguageCount)
        {
            LocalizationManager.Instance.SwitchLanguage(CurrentOption.LanguageCount);
        }
    }

    public void SwitchLanguage(int index)
    {
        CurrentOption.LanguageCount = index;
        Language();
        EventManager.SendEvent(EventTypeName.SettingPageView_Event);
    }
}
