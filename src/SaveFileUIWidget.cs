/*
 * Drives one save slot row. ShowUI names the slot "Save_" plus its ID when SaveLoad holds data for
 * that ID, and otherwise sets label key 15021. It enables the save button in save mode or the load
 * button otherwise, and a click sends the slot ID to the SaveInfomationPageView and
 * SettingPageView events. LoadGame and SaveGame pass an ID on to SaveLoad and SaveWrite, and Hide
 * calls DisableClickImage on both buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveFileUIWidget : WidgetBase
{
    DSSelectGameButton LoadBtn;
    DSSelectGameButton SaveBtn;

    Label SaveText;
    Label LoadText;

    [HideInInspector]
    public int ID;

    private SaveObject SaveObject;

    private void Awake()
    {
        LoadText = transform.Find("LoadBtn/Text").GetComponent<Label>();
        SaveText = transform.Find("SaveBtn/Text").GetComponent<Label>();
        LoadBtn = transform.Find("LoadBtn").GetComponent<DSSelectGameButton>();
        SaveBtn = transform.Find("SaveBtn").GetComponent<DSSelectGameButton>();
    }

    public void ShowUI(bool isSave, int SaveID)
    {
        // Both buttons start disabled, so only the button for the current mode ends up enabled.
        LoadBtn.enabled = false;
        SaveBtn.enabled = false;
        ID = SaveID;

        if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(SaveID))
        {
            SaveText.LabelText = "Save_" + SaveID;
            LoadText.LabelText = "Save_" + SaveID;
        }
        else
        {
            SaveText.Key = 15021;
            LoadText.Key = 15021;
        }

        if (isSave)
        {
            SaveBtn.enabled = true;
            SaveBtn.AddEvent(() =>
            {
                EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event, SaveID);
                EventManager.SendEvent(EventTypeName.SettingPageView_Event, SaveID);

            });
        }
        else
        {
            // Load mode enables LoadBtn either way; only the order of the two events differs. A
            // filled slot sends the info event first, and an empty slot sends the setting event
            // first.
            if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(SaveID))
            {
                LoadBtn.enabled = true;
                LoadBtn.AddEvent(() =>
                {
                    EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event, SaveID);
                    EventManager.SendEvent(EventTypeName.SettingPageView_Event, SaveID);
                });
            }
            else
            {
                LoadBtn.enabled = true;
                LoadBtn.AddEvent(() =>
                {
                    EventManager.SendEvent(EventTypeName.SettingPageView_Event, SaveID);
                    EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event, SaveID);
                });
            }
        }
    }


    public void LoadGame(int SaveID)
    {
        Singletone<SaveLoad>.Instance.UISelectLoad(SaveID);
    }

    public void SaveGame(int SaveID)
    {
        Singletone<SaveWrite>.Instance.UIChoiceSave(SaveID);
    }

    public void Hide()
    {
        LoadBtn.DisableClickImage();
        SaveBtn.DisableClickImage();
    }
}
