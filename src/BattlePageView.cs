/*
 * Drives the in-level screen. Init finds the buttons and the level label by child path and hides
 * the gold panel. OpenPage hooks up the show, hide, replay and two guide buttons. OnRefreshUI
 * redraws the level name and the fragment images from LevelManager on each refresh. The show and
 * hide buttons both call ShowGold, which flips the panel using the ISshow flag, so the flag and
 * BGTrans visibility must change together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BattlePageView : PageViewBase
{
    public Label LevelName;
    /// <summary>
    /// Collected entry n in GoldCount lights element n-1, so this list needs at least as many
    /// images as the largest collected value.
    /// </summary>
    public List<Image> MapFragmentImageList = new List<Image>();
    /// <summary>
    /// Parallel to MapFragmentImageList and lit by the same index, so both lists must have matching
    /// lengths.
    /// </summary>
    public List<Image> RightFragmentList = new List<Image>();
    public List<Image> RightGoldList = new List<Image>();
    public Transform BGTrans;
    private DSGameButton ShowBtn;
    private DSGameButton HideBtn;
    private DSGameButton RePlayBtn;
    private DSGameButton GameTech;
    private DSGameButton GameGuide;
    /// <summary>
    /// True while BGTrans is shown; its default of false matches Init hiding the panel.
    /// </summary>
    private bool ISshow;
    public override void Init(params object[] option)
    {
        base.Init(option);
        HideBtn = transform.Find("BG/HideBtn").GetComponent<DSGameButton>();
        ShowBtn = transform.Find("RightTran/Button").GetComponent<DSGameButton>();
        RePlayBtn = transform.Find("RePlayBtn").GetComponent<DSGameButton>();
        LevelName = transform.Find("LevelInfo/LevelName").GetComponent<Label>();
        GameTech = transform.Find("GameTech").GetComponent<DSGameButton>();
        GameGuide = transform.Find("GameGuide").GetComponent<DSGameButton>();
        // The gold panel and one fragment image per gold ID 1..12 on it and on the right bar.
        BGTrans = transform.Find("BG");
        for (int i = 1; i <= 12; i++)
        {
            MapFragmentImageList.Add(transform.Find("BG/Fragment" + i).GetComponent<Image>());
            RightFragmentList.Add(transform.Find("RightTran/Fragment" + i).GetComponent<Image>());
        }
        BGTrans.gameObject.SetActive(false);
    }
    public override void OpenPage(params object[] option)
    {
        base.OpenPage();
        // Hidden on every open as well as in Init, so the panel starts closed each time the page
        // opens, with the flag to match.
        BGTrans.gameObject.SetActive(false);
        ISshow = false;
        // Show and hide both route to ShowGold, which toggles rather than forcing a state.
        ShowBtn.AddEvent(delegate ()
        {
            ShowGold();
        });
        HideBtn.AddEvent(delegate ()
        {
            ShowGold();
        });
        RePlayBtn.AddEvent(delegate ()
        {
            Singletone<StageManager>.Instance.EnterStage();
        });
        GameTech.AddEvent(delegate ()
        {
            // Both guide buttons open the same page on top of this one; GameGuidePageView casts
            // option[0] to GuideType to pick which panel to fade in.
            Singletone<UIManager>.Instance.AddPage<GameGuidePageView, NoAnimationPageControl>(GuideType.Tech);
        });
        GameGuide.AddEvent(delegate ()
        {
            Singletone<UIManager>.Instance.AddPage<GameGuidePageView, NoAnimationPageControl>(GuideType.Guide);
        });
        
        
    }
    protected override void OnRefreshUI(params object[] option)
    {
        // The tutorial is opened for the player's current map position before the base refresh
        // runs.
        Singletone<TutorialManager>.Instance.OpenTutorial(Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP.X, Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP.Y);
        base.OnRefreshUI(option);
        // The name is written only while PlayerStep is at most 999; above that the label keeps its
        // previous text.
        if (Singletone<LevelManager>.Instance.PlayerStep <= 999)
        {
            LevelName.LabelText = Singletone<LevelManager>.Instance.LevelName;
        }
        // All fragments are reset to alpha 0 first, so images lit by an earlier refresh do not
        // stay visible.
        for (int i = 0; i < MapFragmentImageList.Count; i++)
        {
            MapFragmentImageList[i].color = new Color(1, 1, 1, 0);
        }
        for(int i=0; i < RightFragmentList.Count; i++)
        {
            RightFragmentList[i].color = new Color(1, 1, 1, 0);
        }

        // GoldCount values are 1-based; values 13 and 14 are skipped. Example: GoldCount [2, 13,
        // 5] lights index 1 and index 4 in both lists and ignores 13.
        for (int i = 0; i < Singletone<LevelManager>.Instance.GoldCount.Count; i++)
        {
            if (Singletone<LevelManager>.Instance.GoldCount[i] != 13 && Singletone<LevelManager>.Instance.GoldCount[i] != 14)
            {
                MapFragmentImageList[Singletone<LevelManager>.Instance.GoldCount[i] - 1].color = new Color(1, 1, 1, 1);
                RightFragmentList[Singletone<LevelManager>.Instance.GoldCount[i] - 1].color = new Color(1, 1, 1, 1);
            }
        }
        ShowGuide();
    }
    public void ShowGold()
    {
        if (!ISshow)
        {
            ISshow = true;
            BGTrans.gameObject.SetActive(true);
            return;
        }
        ISshow = false;
        BGTrans.gameObject.SetActive(false);
    }

    private void ShowGuide()
    {
        
        // The guide button is enabled once RePlayCount reaches the stage's OpenStageGuideCount.
        // Example: with a threshold of 2 it stays disabled after 0 or 1 replays and is enabled at
        // 2.
        if (Singletone<LevelManager>.Instance.RePlayCount >= Singletone<StageManager>.Instance.CureentStage.stage_Data.OpenStageGuideCount)
        {
            GameGuide.enabled = true;
            return;
        }
        GameGuide.enabled = false;
    }

    protected override void SetKeyUI()
    {
        // Escape is mapped to BackBattle and Tab to Setting, and the bottom key notice is turned
        // off.
        base.SetKeyUI();
        KeyUIEvent escapeKeyEvent = new KeyUIEvent();
        escapeKeyEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        escapeKeyEvent.key_UI_UIType = Key_UI_UIType.BackBattle;
        keyUIEventList.Add(escapeKeyEvent);

        KeyUIEvent tabKeyEvent = new KeyUIEvent();
        tabKeyEvent.key_UI_KeyType = Key_UI_KeyType.Tab;
        tabKeyEvent.key_UI_UIType = Key_UI_UIType.Setting;
        keyUIEventList.Add(tabKeyEvent);

        this.IsHaveBottomKeyNotice = false;
    }
}
