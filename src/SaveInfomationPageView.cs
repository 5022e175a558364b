/*
 * Lists saves, shows details of the selected one, and loads or deletes it. Opening the page loads
 * save progress, wires the close, auto-save, delete and load buttons, and builds one widget per
 * save. Refreshing with a save id as option[0] makes it the current selection and fills the detail
 * panel from SaveObjectDic. Delete and load act on whichever id was last refreshed.
 */
using UnityEngine;
using UnityEngine.UI;


public class SaveInfomationPageView : PageViewBase
{
    Transform SaveObjTran;
    DSGameButton LoadBtn;
    DSGameButton DeletSaveBtn;
    /// <summary>
    /// Id of the save shown in the detail panel; it stays 0 until a refresh passes another.
    /// </summary>
    int CurrentUISaveID = 0;
    DSSelectGameButton LoadAutoSaveBtn;

    DSGameButton CloseBtn;
    Label GameTimeValue;
    Label SaveTimeDayValue;
    Label SaveTimeSecondValue;
    Label PassStageValue;
    Image SavePassStageImage;
    public override void Init(params object[] option)
    {
        base.Init(option);
        // Children are found by fixed hierarchy paths, so renaming or moving them in the prefab
        // makes these lookups fail.
        SaveObjTran = transform.Find("SaveObjTran");
        LoadAutoSaveBtn = transform.Find("LoadBtn").GetComponent<DSSelectGameButton>();
        CloseBtn = transform.Find("CloseBtn").GetComponent<DSGameButton>();
        GameTimeValue = transform.Find("RightBottom/SaveInfo/GameTimeValue").GetComponent<Label>();
        SaveTimeDayValue = transform.Find("RightBottom/SaveInfo/SaveTimeDayValue").GetComponent<Label>();
        SaveTimeSecondValue = transform.Find("RightBottom/SaveInfo/SaveTimeSecondValue").GetComponent<Label>();
        PassStageValue = transform.Find("RightBottom/SaveInfo/PassStageValue").GetComponent<Label>();
        LoadBtn = transform.Find("RightBottom/LoadBtn").GetComponent<DSGameButton>();
        DeletSaveBtn = transform.Find("RightBottom/DeletSaveBtn").GetComponent<DSGameButton>();
        SavePassStageImage = transform.Find("SaveImage").GetComponent<Image>();
    }

    public override void OpenPage(params object[] option)
    {
        base.OpenPage();
        Singletone<SaveLoad>.Instance.LoadGameProgress();
        CloseBtn.AddEvent(delegate
        {
            Singletone<UIManager>.Instance.ClosePage(null);
        });
        ShowSaveOrLoad();
    }

    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        // With no option the previous selection stays and only the panel is redrawn.
        if (option.Length > 0)
        {
            CurrentUISaveID = (int)option[0];
        }
        RefreshSaveAndLoadBtn();
    }

    void LoadSaveFile()
    {
        // This page's existing widgets are released first; new ones are built only if
        // widgetControlList is empty afterwards.
        UIWidgetPoolManager.Instance.ReleaseWidget(this);
        if (widgetControlList.Count <= 0)
        {
            foreach (var item in Singletone<SaveLoad>.Instance.SaveObjectDic)
            {
                //0默认id不显示
                if (item.Value.SaveID != 0)
                {
                    Singletone<UIManager>.Instance.LoadDynamicWidget(this,"SaveFileUI", SaveObjTran).GetComponent<SaveFileUIWidget>().ShowUI(false,item.Value.SaveID);                    
                }
            }
        }
    }


    void ShowSaveOrLoad()
    {
        LoadAutoSaveBtn.EnableClickImage();
        LoadAutoSaveBtn.AddEvent(delegate ()
        {
            // Sends id 0, the id that the list itself leaves out.
            EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event, 0);
        });
        DeletSaveBtn.AddEvent(delegate ()
        {
            // The list is rebuilt only in the completion callback, after the delete has finished.
            Singletone<SaveLoad>.Instance.DeleteData(CurrentUISaveID, delegate ()
            {
                LoadSaveFile();
            });
        });
        LoadBtn.AddEvent(delegate ()
        {
            // Loading asks for confirmation first; only the confirm callback loads, using the id
            // that is current when it runs.
            Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Double, 0, 19006,
            delegate ()
            {
                Singletone<SaveLoad>.Instance.UISelectLoad(CurrentUISaveID);
            },null);
        });
        LoadSaveFile();
    }

    void RefreshSaveAndLoadBtn()
    {
        Log.D("存读当前存档文件" + CurrentUISaveID);
        // Fields and the preview image are reset first so that an id missing from SaveObjectDic
        // shows empty values instead of the previous save's.
        SavePassStageImage.sprite = null;
        GameTimeValue.LabelText = "0";
        SaveTimeDayValue.LabelText = "00/00/00";
        SaveTimeSecondValue.LabelText = string.Format("{0}:{1}:{2}", 0, 0, 0);
        PassStageValue.LabelText = "0";
        if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(CurrentUISaveID))
        {
            var currentSave = Singletone<SaveLoad>.Instance.SaveObjectDic[CurrentUISaveID];
            GameTimeValue.LabelText = currentSave.GameTime.ToString();
            SaveTimeDayValue.LabelText = currentSave.SaveDate.ToString("yy/MM/dd");
            // Time parts are not padded, so a save at 14:05:09 shows as 14:5:9.
            SaveTimeSecondValue.LabelText = string.Format("{0}:{1}:{2}", currentSave.SaveDate.Hour, currentSave.SaveDate.Minute, currentSave.SaveDate.Second);
            PassStageValue.LabelText = currentSave.PassStageID.ToString();
            // The preview image is chosen from the save's passed stage id.
            SavePassStageImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName,
                ResourcePath.StageSave+ Singletone<StageManager>.Instance.GetPassStageSaveImageForStart(currentSave.PassStageID));
        }
    }

    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent closePage = new KeyUIEvent();
        // Escape closes this page as an added page.
        closePage.key_UI_KeyType = Key_UI_KeyType.Escap;
        closePage.key_UI_UIType = Key_UI_UIType.CloseAddPage;
        keyUIEventList.Add(closePage);
        //不需要底部按键提示
        IsHaveBottomKeyNotice = false;
    }
}
