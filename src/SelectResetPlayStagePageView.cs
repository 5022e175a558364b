/*
 * Lists replayable stages: setup collects and initialises every ResetPlayStageWidget under
 * StageContent, and each opening refreshes them with the stage data keyed by each widget's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectResetPlayStagePageView : PageViewBase
{
    DSGameButton CloseBtn;

    ResetPlayStageWidget[] resetPlayStageWidgetArray;
    public override void Init(params object[] option)
    {
        base.Init(option);
        CloseBtn = transform.Find("CloseBtn").GetComponent<DSGameButton>();
        // One widget per stage under StageContent, named after its stage ID.
        foreach (int stageID in Singletone<StageManager>.Instance.Stage_DataDic.Keys)
        {
            transform.Find("StageContent/" + stageID).GetComponent<ResetPlayStageWidget>();
        }
        // GetComponentsInChildren skips inactive objects by default, so widgets inactive at this
        // point are never initialised or refreshed.
        resetPlayStageWidgetArray = transform.Find("StageContent").GetComponentsInChildren<ResetPlayStageWidget>();
        for (int i = 0; i < resetPlayStageWidgetArray.Length; i++)
        {
            resetPlayStageWidgetArray[i].Init();
        }
    }

    public override void OpenPage(params object[] option)
    {
        base.OpenPage();
        CloseBtn.AddEvent(delegate
        {
            Singletone<UIManager>.Instance.ClosePage(null);
        });
        for (int i = 0; i < resetPlayStageWidgetArray.Length; i++)
        {
            // Each widget's ID must be a key of Stage_DataDic for this lookup to succeed.
            var Stage = Singletone<StageManager>.Instance.Stage_DataDic[resetPlayStageWidgetArray[i].ID];
            resetPlayStageWidgetArray[i].Refresh(Stage);
        }

    }
    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent closePage = new KeyUIEvent();
        // Escape closes this page.
        closePage.key_UI_KeyType = Key_UI_KeyType.Escap;
        closePage.key_UI_UIType = Key_UI_UIType.CloseAddPage;
        keyUIEventList.Add(closePage);
        //不需要底部按键提示
        IsHaveBottomKeyNotice = false;
    }
}
