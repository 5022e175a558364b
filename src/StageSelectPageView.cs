/*
 * Lays out one stage widget for each stage whose StageAttribute is Normal in a horizontal row,
 * widens the content to fit the row and scrolls it to start near the last opened stage. OpenPage
 * plays the page music and lets the base register keys and the refresh event, then builds the row.
 * The arrow buttons shift the content 1619 units per press, and ClosePage releases the arrow
 * listeners, which OpenPage adds again on the next open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StageSelectPageView : PageViewBase
{
    public Transform StageTrans;

    private GridLayoutGroup m_GridLayout;

    private DSGameButton LeftDSGameButton;
    private DSGameButton RightDSGameButton;

    private DSGameButton RestPlayDSGameButton;
    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
    }

    public override void Init(params object[] option)
    {
        base.Init(option);
        LeftDSGameButton = gameObject.transform.Find("LeftDSGameButton").GetComponent<DSGameButton>();
        RightDSGameButton = gameObject.transform.Find("RightDSGameButton").GetComponent<DSGameButton>();
        RestPlayDSGameButton = gameObject.transform.Find("RestPlayDSGameButton").GetComponent<DSGameButton>();
        m_GridLayout = gameObject.transform.Find("Content/SelectPoint").GetComponent<GridLayoutGroup>();
        // The stage widgets go into the grid that lays them out.
        StageTrans = m_GridLayout.transform;
    }

    public override void OpenPage(params object[] option)
    {
        Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM + AudioType.PageBGM);
        base.OpenPage();
        LoadStageUI();
    }

    private void LoadStageUI()
    {
        RectTransform contentRect = StageTrans.GetComponent<RectTransform>();

        float contentWidth = 0;

        int scrollIndex = -1;

        // Stages are read by key from 1 up to the dictionary's count, so the keys must run
        // 1..Count without gaps or the indexer throws KeyNotFoundException.
        for (int i = 1;i<=Singletone<StageManager>.Instance.Stage_DataDic.Count;i++)
        {
            if(Singletone<StageManager>.Instance.Stage_DataDic[i].StageAttribute == StageAttribute.Normal)
            {
                GameObject widgetObject = Singletone<UIManager>.Instance.LoadDynamicWidget(this, "StageUI", StageTrans);
                StageWidget stageWidget = widgetObject.GetComponent<StageWidget>();

                if(Singletone<StageManager>.Instance.Stage_DataDic[i].StageStateType != StageStateType.LaterOpen)
                {
                    // Counting starts at -1, so the result is the zero-based index of the last
                    // opened stage: three Normal stages not in LaterOpen give 2.
                    scrollIndex = scrollIndex + 1;
                }

                stageWidget.RefreshState(Singletone<StageManager>.Instance.Stage_DataDic[i]);
                // Every Normal stage adds one cell plus spacing. With a 300 cell, 20 spacing and
                // five stages the total is 1600, and the width set below is 1623.
                contentWidth = contentWidth + m_GridLayout.cellSize.x + m_GridLayout.spacing.x;
            }
        }

        contentRect.sizeDelta = new Vector2(contentWidth+23, 694);


        // Once the count reaches the CG show count minus one, the offset becomes the current
        // stage's StageID minus 4 when CG_Stage is set (StageID 12 gives 8), and 0 otherwise.
        if(scrollIndex >= Singletone<CGShowManager>.Instance.cGShows.Count - 1)
        {
            if (Singletone<StageManager>.Instance.CG_Stage != null)
                scrollIndex = Singletone<StageManager>.Instance.CureentStage.StageID - 4 ;
            else
                scrollIndex = 0 ;
        }

        float PosX = scrollIndex * (m_GridLayout.cellSize.x + m_GridLayout.spacing.x);
        contentRect.anchoredPosition = new Vector2(-PosX, contentRect.anchoredPosition.y);

        LeftDSGameButton.AddEvent(() =>
        {
                // The target comes from the position at click time, so a press during a running
                // tween starts from the midway point. Nothing clamps it to the content width.
                contentRect.DOAnchorPos(new Vector2(contentRect.anchoredPosition.x + 1619, contentRect.anchoredPosition.y), 0.5f);
        });

        RightDSGameButton.AddEvent(() =>
        {
                contentRect.DOAnchorPos(new Vector2(contentRect.anchoredPosition.x - 1619, contentRect.anchoredPosition.y), 0.5f);
        });


        RestPlayDSGameButton.AddEvent(() =>
        {
                Singletone<UIManager>.Instance.AddPage<SelectResetPlayStagePageView, NoAnimationPageControl>();
        });
    }

    public override void ClosePage()
    {
        base.ClosePage();
        LeftDSGameButton.RelaseAllListeners();
        RightDSGameButton.RelaseAllListeners();
    }

    protected override void SetKeyUI()
    {
        base.SetKeyUI();

        KeyUIEvent escapData = new KeyUIEvent();
        escapData.key_UI_KeyType = Key_UI_KeyType.Escap;
        escapData.key_UI_UIType = Key_UI_UIType.BackToStart;
        keyUIEventList.Add(escapData);

        KeyUIEvent SettingData = new KeyUIEvent();
        SettingData.key_UI_KeyType = Key_UI_KeyType.Tab;
        SettingData.key_UI_UIType = Key_UI_UIType.Setting;
        keyUIEventList.Add(SettingData);
    }
}
