/*
 * Reads the text tables local_En.txt and local_Cn.txt (lines "ID<TAB>text") beside the data
 * tables and answers GetText by the current language. SwitchLanguage changes the language and
 * shows every Label's text again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationManager : Singletone<LocalizationManager>
{
    /// <summary>
    /// Text files by language index, in the order of OptionManager's LanguageList.
    /// </summary>
    private static readonly string[] LanguageFiles = { "local_En.txt", "local_Cn.txt" };

    public int CurrentLanguage { get; private set; }

    private Dictionary<int, string> TextDic;

    public string GetText(int ID)
    {
        if (TextDic == null)
        {
            LoadTexts();
        }
        string text;
        return TextDic.TryGetValue(ID, out text) ? text : ID.ToString();
    }

    public void SwitchLanguage(int language)
    {
        CurrentLanguage = language;
        LoadTexts();
        foreach (Label label in Label.LiveLabels)
        {
            label.Refresh();
        }
    }

    private void LoadTexts()
    {
        TextDic = new Dictionary<int, string>();
        string path = Application.streamingAssetsPath + "/txtDataBase/" + LanguageFiles[CurrentLanguage];
        foreach (string line in File.ReadAllLines(path))
        {
            int tab = line.IndexOf('\t');
            int ID;
            if (tab > 0 && int.TryParse(line.Substring(0, tab), out ID))
            {
                TextDic[ID] = line.Substring(tab + 1);
            }
        }
    }
}
