/*
 * Shows either the current stage's technique text panel or a paged detail guide from
 * LevelManager.GameGuideList, chosen by the GuideType in option[0]. Count is the page index shared
 * by Left and Right, which keep it within the list and toggle the arrows at the ends. Init
 * preloads page 0 and OpenPage wires the buttons and the technique text. OnRefreshUI then fades
 * the chosen panel in while hiding the other.
 */
using DG.Tweening;
using UnityEngine;
public class GameGuidePageView : PageViewBase
{
    private CanvasGroup GuidePlane;
    private CanvasGroup DetailGuidePlane;
    private Label GuideText;
    private Label DetailGuideText;
    private Label DetailGuideTitle;
    private UnityEngine.UI.Image DetailGuide;
    private DSGameButton LeftDG;
    private DSGameButton RightDG;
    private DSGameButton Close;
    /// <summary>
    /// Index of the detail page shown; Left and Right keep it between 0 and the last list index.
    /// </summary>
    private int Count;
    public override void Init(params object[] option)
    {
        base.Init(option);
        GuidePlane = transform.Find("BG/RightTran/GuidePlane").GetComponent<CanvasGroup>();
        DetailGuidePlane = transform.Find("BG/RightTran/DetailGuidePlane").GetComponent<CanvasGroup>();
        GuideText= transform.Find("BG/RightTran/GuidePlane/GuideText").GetComponent<Label>();
        DetailGuideText= transform.Find("BG/RightTran/DetailGuidePlane/DetailGuideText").GetComponent<Label>();
        DetailGuide= transform.Find("BG/RightTran/DetailGuidePlane/DetailGuide").GetComponent<UnityEngine.UI.Image>();
        DetailGuideTitle = transform.Find("BG/RightTran/DetailGuidePlane/DetailGuideTitle").GetComponent<Label>();
        LeftDG= transform.Find("BG/RightTran/DetailGuidePlane/LeftDG").GetComponent<DSGameButton>();
        RightDG = transform.Find("BG/RightTran/DetailGuidePlane/RightDG").GetComponent<DSGameButton>();
        Close = transform.Find("BG/RightTran/Close").GetComponent<DSGameButton>();
        // Page 0 is loaded only when the list has entries; with an empty list, the image and texts
        // keep their scene values.
        if(Singletone<LevelManager>.Instance.GameGuideList.Count > 0)
        {
            DetailGuide.sprite = Singletone<LevelManager>.Instance.GameGuideList[0].GuideImage;
            DetailGuideText.Key = Singletone<LevelManager>.Instance.GameGuideList[0].TextID;
            DetailGuideTitle.Key= Singletone<LevelManager>.Instance.GameGuideList[0].TitleID;
            
        }
    }
    public override void OpenPage(params object[] option)
    {
        base.OpenPage();
        InitUIInfor();
    }

    private void InitUIInfor()
    {
        LeftDG.AddEvent(delegate ()
        {
            Left();
        });
        RightDG.AddEvent(delegate ()
        {
            Right();
        });
        Close.AddEvent(delegate ()
        {
            Singletone<UIManager>.Instance.ClosePage();
        });
        // The text key comes from the current stage's data and is set again on each open.
        GuideText.Key= Singletone<StageManager>.Instance.CureentStage.stage_Data.TechniqueTextID;
    }
    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        // option[0] must be a GuideType. Guide shows GuidePlane, and any other value, such as
        // Tech, shows the detail panel.
        if((GuideType)option[0] == GuideType.Guide)
        {
            ShowGuide();
            return;
        }
        ShowDetailGuide();

    }

    private void ShowGuide()
    {
        // The other panel is cut to alpha 0 at once while this one fades in over 0.8 s.
        DetailGuidePlane.alpha = 0;
        GuidePlane.DOFade(1, 0.8f);
    }


    private void ShowDetailGuide()
    {
        // On the first page there is nothing to the left, so that arrow is disabled; likewise
        // the right one on the last page or with no guides.
        if(Count <= 0)
        {
            LeftDG.enabled = false;
        }
        if (Count >= Singletone<LevelManager>.Instance.GameGuideList.Count - 1)
        {
            RightDG.enabled = false;
        }
        GuidePlane.alpha = 0;
        DetailGuidePlane.DOFade(1, 0.8f);
    }
    private void Left()
    {
        // Steps back only when above 0, re-enabling Right and disabling itself on reaching 0. The
        // page is redrawn even when Count did not change. Example: Count 1 becomes 0, LeftDG turns
        // off, and page 0 is shown.
        if (Count > 0)
        {
            RightDG.enabled = true;
            Count--;
            if(Count<=0)
            {
                LeftDG.enabled = false;
            }
            
        }
        DetailGuide.sprite = Singletone<LevelManager>.Instance.GameGuideList[Count].GuideImage;
        DetailGuideText.Key= Singletone<LevelManager>.Instance.GameGuideList[Count].TextID;
        DetailGuideTitle.Key= Singletone<LevelManager>.Instance.GameGuideList[Count].TitleID;
    }

    private void Right()
    {
        // Mirrors Left. Example: with 3 guides, Count 1 becomes 2 and RightDG turns off because 2
        // is not less than 2.
        if (Count < Singletone<LevelManager>.Instance.GameGuideList.Count-1)
        {
            LeftDG.enabled = true;
            Count++;
            if(Count>=Singletone<LevelManager>.Instance.GameGuideList.Count - 1)
            {
                RightDG.enabled = false;
            }
        }
        DetailGuide.sprite = Singletone<LevelManager>.Instance.GameGuideList[Count].GuideImage;
        DetailGuideText.Key = Singletone<LevelManager>.Instance.GameGuideList[Count].TextID;
        DetailGuideTitle.Key = Singletone<LevelManager>.Instance.GameGuideList[Count].TitleID;
    }

    protected override void SetKeyUI()
    {
        // Escape is mapped to CloseAddPage, and the bottom key notice is turned off.
        base.SetKeyUI();
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        keyUIEvent.key_UI_UIType = Key_UI_UIType.CloseAddPage;
        keyUIEventList.Add(keyUIEvent);
        this.IsHaveBottomKeyNotice = false;
    }
}
