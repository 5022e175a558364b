/*
 * Runs the story art gallery, with StageManager.CG_Stage as the stage being viewed. The right
 * button moves through BackStage links and the left button through GetForwardStage, and each move
 * sends CGShowPageView_Event. OnRefreshUI enables the arrows from the stage's neighbours and has
 * CGShowManager swap the Spine skeleton, static image and background. It then enables the
 * animation-stage buttons up to the unlocked state. PageCGSate tracks the stage that is playing,
 * so PlayCG is told both the previous and the next state. The panels slide with DOTween, and
 * Update zooms the art with the scroll wheel.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
public class CGShowPageView : PageViewBase
{
    private DSGameButton LeftBtn;
    private DSGameButton RightBtn;

    private DSGameButton HideBtn;
    private DSGameButton ShowBtn;

    private DSGameButton EnterBtn;
    private LangClickDSButton SwitchAniBtn;
    private LangClickDSButton AFSwitchAniBtn;
    private DSGameButton JTBtn;
    private DSGameButton CYBtn;
    private DSGameButton LTBtn;
    private DSGameButton GCBtn;
    private DSGameButton YTBtn;
    private Image CGStaticImage;
    private Image CGBgImage;
    /// <summary>
    /// Handed to CGShowManager.ChageCG together with the two images, so the manager can draw the
    /// animated or static art.
    /// </summary>
    private SkeletonGraphic m_SkeletonGraphic;

    /// <summary>
    /// The art container that Update scales for zoom.
    /// </summary>
    private Transform BG;

    /// <summary>
    /// Slid by Hide and Show: RightPoint and DownPoint are the hidden positions, and ORightPoint
    /// and ODownPoint are the shown ones.
    /// </summary>
    public Transform RightTrans;
    public Transform DownTrans;

    public Transform RightPoint;
    public Transform DownPoint;

    public Transform ORightPoint;
    public Transform ODownPoint;
    public override void Init(params object[] option)
    {
        base.Init(option);
        LeftBtn = gameObject.transform.Find("Point/Down/LeftBtn").GetComponent<DSGameButton>();
        RightBtn = gameObject.transform.Find("Point/Down/RightBtn").GetComponent<DSGameButton>();
        SwitchAniBtn = gameObject.transform.Find("Point/Down/SwitchAniBtn").GetComponent<LangClickDSButton>();
        AFSwitchAniBtn = gameObject.transform.Find("Point/Down/AFSwitchAniBtn").GetComponent<LangClickDSButton>();

        BG = gameObject.transform.Find("CGPoint/CGImage");
        ShowBtn = gameObject.transform.Find("ShowBtn").GetComponent<DSGameButton>();
        HideBtn = gameObject.transform.Find("Point/Right/HideBtn").GetComponent<DSGameButton>();
        EnterBtn = gameObject.transform.Find("Point/Right/EnterBtn").GetComponent<DSGameButton>();

        JTBtn = gameObject.transform.Find("Point/Right/JTBtn").GetComponent<DSGameButton>();
        CYBtn = gameObject.transform.Find("Point/Right/CYBtn").GetComponent<DSGameButton>();
        LTBtn = gameObject.transform.Find("Point/Right/LTBtn").GetComponent<DSGameButton>();
        GCBtn = gameObject.transform.Find("Point/Right/GCBtn").GetComponent<DSGameButton>();
        YTBtn = gameObject.transform.Find("Point/Right/YTBtn").GetComponent<DSGameButton>();
        m_SkeletonGraphic = gameObject.transform.Find("CGPoint/CGImage/SP").GetComponent<SkeletonGraphic>();
        CGBgImage = gameObject.transform.Find("CGPoint/CGImage/CGBgImage").GetComponent<Image>();
        CGStaticImage = gameObject.transform.Find("CGPoint/CGImage/CGStaticImage").GetComponent<Image>();
    }

    /// <summary>
    /// Set from GetCurrentState on each refresh and by each stage button after PlayCG, so PlayCG
    /// always receives the state being left.
    /// </summary>
    private CGState PageCGSate = CGState.ALLAnimaiton;
    /// <summary>
    /// Copies CureentStage into CG_Stage before base.OpenPage, then wires the arrows, the stage
    /// buttons and the panel buttons.
    /// </summary>
    public override void OpenPage(params object[] option)
    {
        //播放不同CG的时候
        Singletone<StageManager>.Instance.CG_Stage = Singletone<StageManager>.Instance.CureentStage;
        base.OpenPage();
        LeftAndRight();
        CGShow();
        OtherBtn();
    }
    /// <summary>
    /// 左右额按钮
    /// </summary>
    private void LeftAndRight()
    {
        RightBtn.AddEvent(delegate ()
        {
            // The current art's audio is cut before any switch, so it does not carry over to the
            // next stage.
            Singletone<AudioManager>.Instance.InterruptCGSound();
            // A special next stage is looked past. If it is itself in UnlockUI, the game starts
            // there; otherwise the view moves to whatever GetBackStage returns from it.
            if (Singletone<StageManager>.Instance.CG_Stage.BackStage.IsSpecial)
            {
                if (Singletone<StageManager>.Instance.CG_Stage.BackStage.StageStateType == StageStateType.UnlockUI)
                {
                    Singletone<LevelManager>.Instance.StartGameForUI(Singletone<StageManager>.Instance.CG_Stage.BackStage.StageID);
                }
                else if (Singletone<StageManager>.Instance.CG_Stage.BackStage.StageStateType >= StageStateType.Pass)
                {
                    // When the special stage's StageStateType is Pass or later, the stage after
                    // it is checked as well. Example: if that later stage is UnlockUI, the game
                    // starts there; otherwise CG_Stage moves on via GetBackStage.
                    if (Singletone<StageManager>.Instance.CG_Stage.BackStage.BackStage.StageStateType == StageStateType.UnlockUI) 
                    {
                        Singletone<LevelManager>.Instance.StartGameForUI(Singletone<StageManager>.Instance.CG_Stage.BackStage.BackStage.StageID);
                    }
                    else
                    {
                        Log.D("换CG了");
                        Singletone<StageManager>.Instance.CG_Stage = Singletone<StageManager>.Instance.GetBackStage(Singletone<StageManager>.Instance.CG_Stage.BackStage);
                    }
                }
                else
                {
                    Log.D("换CG了");
                    Singletone<StageManager>.Instance.CG_Stage = Singletone<StageManager>.Instance.GetBackStage(Singletone<StageManager>.Instance.CG_Stage.BackStage);
                }

                

            }
            else if (Singletone<StageManager>.Instance.CG_Stage.BackStage.StageStateType == StageStateType.UnlockUI)
            {
                Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM + Singletone<StageManager>.Instance.CG_Stage.BackStage.CGShow.cGAnimation_Data.CGName);
                Singletone<LevelManager>.Instance.StartGameForUI(Singletone<StageManager>.Instance.CG_Stage.BackStage.StageID);
            }
            else
            {
                Log.D("换CG了");
                Singletone<StageManager>.Instance.CG_Stage =
            Singletone<StageManager>.Instance.GetBackStage(
                Singletone<StageManager>.Instance.CG_Stage);
            }

            // Sent on every branch, including the ones that start a game.
            EventManager.SendEvent(EventTypeName.CGShowPageView_Event);
        });

        // The left arrow does no unlock checks and always moves via GetForwardStage; OnRefreshUI
        // disables it when there is no ForwardStage.
        LeftBtn.AddEvent(delegate ()
        {
            Singletone<AudioManager>.Instance.InterruptCGSound();
            Log.D("换CG了");
            Singletone<StageManager>.Instance.CG_Stage =
            Singletone<StageManager>.Instance.GetForwardStage(
                Singletone<StageManager>.Instance.CG_Stage);
            EventManager.SendEvent(EventTypeName.CGShowPageView_Event);
        });
    }
    /// <summary>
    /// CG动画播放状态
    /// </summary>
    private void CGShow()
    {
        // Each stage button passes the outgoing and requested states to PlayCG, then records the
        // request. GCBtn requests CGYT and YTBtn requests ALLAnimaiton.
        JTBtn.AddEvent(delegate ()
        {
            Singletone<CGShowManager>.Instance.PlayCG(PageCGSate, CGState.CGJT);


            PageCGSate = CGState.CGJT;
        });

        CYBtn.AddEvent(delegate ()
        {
            Singletone<CGShowManager>.Instance.PlayCG(PageCGSate, CGState.CGCY);

            PageCGSate = CGState.CGCY;
        });

        LTBtn.AddEvent(delegate ()
        {
            Singletone<CGShowManager>.Instance.PlayCG(PageCGSate, CGState.CGLT);
            PageCGSate = CGState.CGLT;
        });

        GCBtn.AddEvent(delegate ()
        {
            Singletone<CGShowManager>.Instance.PlayCG(PageCGSate, CGState.CGYT);
            PageCGSate = CGState.CGYT;
        });

        YTBtn.AddEvent(delegate ()
        {
            Singletone<CGShowManager>.Instance.PlayCG(PageCGSate, CGState.ALLAnimaiton);
            PageCGSate = CGState.ALLAnimaiton;
        });

        // Both switch buttons lock in the current CG state in CGShowManager and then send the
        // refresh event.
        SwitchAniBtn.AddEvent(delegate ()
        {
            Singletone<CGShowManager>.Instance.LockCurrentCGshowState();
            EventManager.SendEvent(EventTypeName.CGShowPageView_Event);

        },this);
        AFSwitchAniBtn.AddEvent(delegate ()
        {
            Singletone<CGShowManager>.Instance.LockCurrentCGshowState();
            EventManager.SendEvent(EventTypeName.CGShowPageView_Event);
        },this);

    }
    /// <summary>
    /// 其他
    /// </summary>
    private void OtherBtn()
    {
        // ShowBtn is enabled only while the panels are hidden: it is disabled here, enabled by
        // Hide and disabled again by Show.
        ShowBtn.enabled = false;
        HideBtn.AddEvent(delegate ()
        {
            Hide();
        });
        ShowBtn.AddEvent(delegate ()
        {
            Show();
        });
    }
    private void Hide()
    {
        // These are 0.1 s DOTween moves to the marker transforms' world positions, read at call
        // time.
        RightTrans.DOMove(RightPoint.position, 0.1f);
        DownTrans.DOMove(DownPoint.position, 0.1f);
        ShowBtn.enabled = true;
    }
    private void Show()
    {
        RightTrans.DOMove(ORightPoint.position, 0.1f);
        DownTrans.DOMove(ODownPoint.position, 0.1f);
        ShowBtn.enabled = false;
    }
    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        // Both arrows are re-enabled first and then disabled by condition, so a disabled state
        // left over from the previous stage does not persist.
        RightBtn.enabled = true;
        LeftBtn.enabled = true;
        // SetMaxCG_Stage is called before drawing when the viewed stage is below UnlockUI and has
        // a ForwardStage.
        if (Singletone<StageManager>.Instance.CG_Stage.StageStateType < StageStateType.UnlockUI&&
            Singletone<StageManager>.Instance.CG_Stage.ForwardStage!=null)
        {
            Singletone<StageManager>.Instance.SetMaxCG_Stage();
        }
        //更改BG，立绘
        Singletone<CGShowManager>.Instance.ChageCG(
            Singletone<StageManager>.Instance.CG_Stage.TalkEventID,
            m_SkeletonGraphic,
            CGStaticImage,
            CGBgImage);
        // The right arrow is disabled when there is no BackStage, when SpeicalStageIsPassed is
        // true, or when this stage's CG state has not passed its first CGJT step.
        if (Singletone<StageManager>.Instance.CG_Stage.BackStage == null ||
           Singletone<StageManager>.Instance.SpeicalStageIsPassed()||
            Singletone<StageManager>.Instance.CG_Stage.CGShow.m_cGState<CGState.CGCY)
        {
            RightBtn.enabled = false;
        }
        if (Singletone<StageManager>.Instance.CG_Stage.ForwardStage == null )
        {
            LeftBtn.enabled = false;
        }
        // PageCGSate resyncs to the manager on each refresh, before the buttons are gated and
        // ShowCG plays.
        PageCGSate = Singletone<CGShowManager>.Instance.GetCurrentState();
        CheckLockBtn();
        Singletone<CGShowManager>.Instance.ShowCG();
        
    }

    /// <summary>
    /// Enables buttons cumulatively based on the CGState order. At or below CGJT, only SwitchAniBtn
    /// is enabled. Up to CGCY adds AFSwitchAniBtn and CYBtn, and up to CGLT adds LTBtn. Beyond
    /// that, CY, LT, GC and YT are enabled but neither switch button is. Example: at CGLT,
    /// AFSwitchAniBtn, CYBtn and LTBtn are on. JTBtn is not touched here.
    /// </summary>
    private void CheckLockBtn()
    {
        CYBtn.enabled = false;
        LTBtn.enabled = false;
        GCBtn.enabled = false;
        YTBtn.enabled = false;
        SwitchAniBtn.enabled = false;
        AFSwitchAniBtn.enabled = false;
        if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGJT)
        {
            SwitchAniBtn.enabled = true;
            return;
        }
        else if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGCY)
        {
            AFSwitchAniBtn.enabled = true;
            CYBtn.enabled = true;
            return;
        }
        else if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGLT)
        {
            AFSwitchAniBtn.enabled = true;
            CYBtn.enabled = true;
            LTBtn.enabled = true;
            return;
        }
        else
        {
            CYBtn.enabled = true;
            LTBtn.enabled = true;
            GCBtn.enabled = true;
            YTBtn.enabled = true;
        }
    }

    private void ClickedCheckLockBtn()
    {
        SwitchAniBtn.enabled = false;
        AFSwitchAniBtn.enabled = false;
        if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGJT&&PageCGSate==CGState.CGJT)
        {
            SwitchAniBtn.enabled = true;
            return;
        }
        else if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGCY && PageCGSate == CGState.CGCY)
        {
            AFSwitchAniBtn.enabled = true;
            return;
        }
        else if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGLT && PageCGSate == CGState.CGLT)
        {
            AFSwitchAniBtn.enabled = true;
            return;
        }

    }
    public override void ClosePage()
    {
        base.ClosePage();
        // The CG sound is cut after the base close, so audio does not outlast the page.
        Singletone<AudioManager>.Instance.InterruptCGSound();
    }
    protected override void SetKeyUI()
    {
        // Escape is mapped to Back and Tab to Setting.
        base.SetKeyUI();
        KeyUIEvent escapeKeyEvent = new KeyUIEvent();
        escapeKeyEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        escapeKeyEvent.key_UI_UIType = Key_UI_UIType.Back;
        keyUIEventList.Add(escapeKeyEvent);

        KeyUIEvent tabKeyEvent = new KeyUIEvent();
        tabKeyEvent.key_UI_KeyType = Key_UI_KeyType.Tab;
        tabKeyEvent.key_UI_UIType = Key_UI_UIType.Setting;
        keyUIEventList.Add(tabKeyEvent);

        this.IsHaveBottomKeyNotice = false;
    }


    private void Update()
    {
        // Scrolling up grows BG by ten units per second on each axis while the scale vector's
        // length is at most 10. Because the length is √3 times each axis, that limit is about 5.77
        // per axis. The check runs before adding, so the scale can overshoot by one frame's step.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            if (BG.localScale.magnitude <= 10)
            {
                float step=Time.deltaTime * 10;
                BG.localScale += new Vector3(step, step, step);
            }
            
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            // Shrinking happens before the clamp, so a step that drops below 1 is snapped back to
            // exactly 1 in the same frame.
            if (BG.localScale.x > 1)
            {
                float step = Time.deltaTime * 10;
                BG.localScale -= new Vector3(step, step, step);
            }
            if (BG.localScale.x <= 1)
            {
                BG.localScale = new Vector3(1, 1, 1);
            }
            
        }
    }
}
