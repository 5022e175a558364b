/*
 * Runs a settings page that switches between right-side panels for volume, display, language,
 * save/load slots and help, driven by a column of tab buttons on the left. Init looks up every
 * child control by a fixed hierarchy path, and InitPlaneComponent maps each tab button's
 * GameObject name to its panel in OPtionUIDic. OpenPage loads save progress and option state, then
 * registers the tab handlers and starts on the sound panel. Each tab click hides all panels
 * through HideOtherPlane, shows its own, and binds that panel's button handlers. Every option
 * value is read from and written to OptionManager's CurrentOption, and ClosePage saves it. The
 * save and load tabs share one panel: m_IsSave holds the mode and CurrentUISaveID holds the slot
 * chosen through OnRefreshUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 存读界面，用于设置游戏存读界面的游戏设置，使其能够在两者界面间进行切换，用户保存界面，游戏声音相关的设置，
/// 游戏音量相关设置等便于分析将其进行拆分
/// </summary>
public class SettingPageView : PageViewBase
{
    /// <summary>
    /// Left-column tab buttons. InitPlaneComponent also stores each one in OPtionUIDic, keyed by
    /// its GameObject name.
    /// </summary>
    private DSSelectGameButton SavePlaneBtn;

    private DSSelectGameButton LoadPlaneBtn;

    private DSSelectGameButton ImagePlaneBtn;

    private DSSelectGameButton SoundPlaneBtn;

    private DSSelectGameButton ExplainPlaneBtn;

    private DSSelectGameButton LanguagePlaneBtn;

    /// <summary>
    /// Parent transform under which LoadSaveFile creates the slot widgets on its first call.
    /// </summary>
    private Transform SaveObjTran;

    /// <summary>
    /// ShowSaveOrLoad disables both of these, then enables only LoadAutoSaveBtn in load mode or
    /// only NewSaveBtn in save mode.
    /// </summary>
    private DSSelectGameButton LoadAutoSaveBtn;

    private DSSelectGameButton NewSaveBtn;

    /// <summary>
    /// Action buttons on the save/load panel. RefreshSaveAndLoadBtn switches them on or off by mode
    /// and by whether the selected slot holds data.
    /// </summary>
    private DSGameButton LoadBtn;

    private DSGameButton SaveBtn;

    private DSGameButton OverSaveBtn;

    private DSGameButton DeletSaveBtn;

    private Image SavePassStageImage;

    /// <summary>
    /// Slot ID taken from OnRefreshUI's first option. The delete, save, overwrite and load handlers
    /// all read it when they are clicked, not when they are bound.
    /// </summary>
    private int CurrentUISaveID;
    /// <summary>
    /// Mode of the last opened save/load tab. RefreshSaveAndLoadBtn and the delete callback read it
    /// later, so both follow the most recent tab rather than the one active when they were bound.
    /// </summary>
    private bool m_IsSave;

    /// <summary>
    /// Slot detail labels. RefreshSaveAndLoadBtn resets them to zero placeholders before filling
    /// them from a stored slot.
    /// </summary>
    private Label GameTimeValue;
    private Label SaveTimeDayValue;
    private Label SaveTimeSecondValue;
    private Label PassStageValue;

    /// <summary>
    /// In this page the sliders only receive values in ShowSound. Volume changes go through the
    /// left/right buttons, which step by 0.1.
    /// </summary>
    private Slider MusicSlider;
    private Slider SpeakSlider;
    private Slider SoundSlider;
    private DSGameButton MusicLeft;
    private DSGameButton MusicRight;
    private DSGameButton SpeakLeft;
    private DSGameButton SpeakRight;
    private DSGameButton SoundLeft;
    private DSGameButton SoundRight;
    private Label MusicSliderValue;
    private Label SpeakSliderValue;
    private Label SoundSliderValue;


    /// <summary>
    /// Display panel controls. The window state is shown both by the toggle and by WindowLabel's
    /// localization key.
    /// </summary>
    private Dropdown ResolutionDropdown;
    private DSGameButton ImageLeft;
    private DSGameButton ImageRight;
    private Label ResolutionLabel;
    private Toggle IsWindowToggle;
    private DSGameButton WindowLeft;
    private DSGameButton WindowRight;
    private Label WindowLabel;


    private Dropdown LanguageDropdown;
    private DSGameButton LanguageLeft;
    private DSGameButton LanguageRight;
    private Label LanguageLabel;

    /// <summary>
    /// Help-panel category buttons. StaffButton and GameGuideButton switch between the credits view
    /// and the category button list.
    /// </summary>
    private DSSelectGameButton MapExplainBtn;
    private DSSelectGameButton EnemyExplainBtn;
    private DSSelectGameButton SkillExplainBtn;
    private DSSelectGameButton ItemExplainBtn;
    private DSSelectGameButton StaffButton;
    private DSSelectGameButton GameGuideButton;

    /// <summary>
    /// Page buttons for the skill help pages, bound in SetAndShowSkill.
    /// </summary>
    private DSGameButton LeftBtn;
    private DSGameButton RitghtBtn;

    /// <summary>
    /// Help views are shown and hidden through CanvasGroups rather than SetActive: alpha 1 with
    /// blocksRaycasts true means visible and clickable, and alpha 0 with false means hidden and
    /// click-through.
    /// </summary>
    private CanvasGroup ButtonPlane;
    private CanvasGroup Map;
    private CanvasGroup Enemy;
    private CanvasGroup Skill;
    private CanvasGroup Item;
    private CanvasGroup CV;

    /// <summary>
    /// Filled in Init in the order Skill1, Skill2, Skill3, which sets the paging order.
    /// </summary>
    private List<CanvasGroup> SkillCanvasList = new List<CanvasGroup>();

    private CanvasGroup Skill1;
    private CanvasGroup Skill2;
    private CanvasGroup Skill3;
    /// <summary>
    /// Index into SkillCanvasList. The page handlers wrap it, so it stays within 0 to Count-1.
    /// </summary>
    private int SkillExplainCount;
    /// <summary>
    /// Keyed by tab button GameObject name. Dictionary.Add throws on a duplicate key, so every tab
    /// button needs a distinct name. The save and load entries point at the same panel transform.
    /// </summary>
    private Dictionary<string, SettingUIConfig> OPtionUIDic = new Dictionary<string, SettingUIConfig>();
    private DSGameButton ClosePageBtn;
    private DSGameButton QuitGameBtn;
    /// <summary>
    /// Every lookup uses a fixed path. If a path is missing, Find returns null and the GetComponent
    /// call throws. OpenPage's handlers use these fields, so Init must run before it.
    /// </summary>
    public override void Init(params object[] option)
    {
        base.Init(option);
        ClosePageBtn = gameObject.transform.Find("BG/ClosePageBtn").GetComponent<DSGameButton>();
        QuitGameBtn = gameObject.transform.Find("Left/Quit").GetComponent<DSGameButton>();

        // Runs before the other lookups so OPtionUIDic and the tab button fields are ready.
        InitPlaneComponent();

        MusicSlider = transform.Find("Right/SoundPlane/SoundBG/MusicSlider").GetComponent<Slider>();
        SpeakSlider = transform.Find("Right/SoundPlane/SoundBG/SpeakSlider").GetComponent<Slider>();
        SoundSlider = transform.Find("Right/SoundPlane/SoundBG/SoundSlider").GetComponent<Slider>();
        MusicSliderValue = transform.Find("Right/SoundPlane/SoundBG/MusicPlane/Image/MusicLabel").GetComponent<Label>();
        SpeakSliderValue = transform.Find("Right/SoundPlane/SoundBG/SpakPlane/Image/SpeakLabel").GetComponent<Label>();
        SoundSliderValue = transform.Find("Right/SoundPlane/SoundBG/SoundPlane/Image/SoundLabel").GetComponent<Label>();
        MusicLeft = transform.Find("Right/SoundPlane/SoundBG/MusicPlane/MusicLeft").GetComponent<DSGameButton>();
        MusicRight = transform.Find("Right/SoundPlane/SoundBG/MusicPlane/MusicRight").GetComponent<DSGameButton>();
        SpeakLeft = transform.Find("Right/SoundPlane/SoundBG/SpakPlane/SpeakLeft").GetComponent<DSGameButton>();
        SpeakRight = transform.Find("Right/SoundPlane/SoundBG/SpakPlane/SpeakRight").GetComponent<DSGameButton>();
        SoundLeft = transform.Find("Right/SoundPlane/SoundBG/SoundPlane/SoundLeft").GetComponent<DSGameButton>();
        SoundRight = transform.Find("Right/SoundPlane/SoundBG/SoundPlane/SoundRight").GetComponent<DSGameButton>();


        IsWindowToggle = transform.Find("Right/ImagePlane/ImageBG/Toggle").GetComponent<Toggle>();
        WindowLeft = transform.Find("Right/ImagePlane/ImageBG/WindowLeft").GetComponent<DSGameButton>();
        WindowRight = transform.Find("Right/ImagePlane/ImageBG/WindowRight").GetComponent<DSGameButton>();
        WindowLabel = transform.Find("Right/ImagePlane/ImageBG/Image/WindowLabel").GetComponent<Label>();
        ResolutionDropdown = transform.Find("Right/ImagePlane/ImageBG/Dropdown").GetComponent<Dropdown>();
        ImageLeft = transform.Find("Right/ImagePlane/ImageBG/ImageLeft").GetComponent<DSGameButton>();
        ImageRight = transform.Find("Right/ImagePlane/ImageBG/ImageRight").GetComponent<DSGameButton>();
        ResolutionLabel = transform.Find("Right/ImagePlane/ImageBG/Image/ResolutionLabel").GetComponent<Label>();

        SaveObjTran = transform.Find("Right/SavePlane/SaveObjTran");
        LoadAutoSaveBtn = transform.Find("Right/SavePlane/LoadBtn").GetComponent<DSSelectGameButton>();
        NewSaveBtn = transform.Find("Right/SavePlane/SaveBtn").GetComponent<DSSelectGameButton>();
        LoadBtn = transform.Find("Right/SavePlane/ExcuteLoadBtn").GetComponent<DSGameButton>();
        SaveBtn = transform.Find("Right/SavePlane/ExcuteSaveBtn").GetComponent<DSGameButton>();
        DeletSaveBtn = transform.Find("Right/SavePlane/DeletSaveBtn").GetComponent<DSGameButton>();
        OverSaveBtn = transform.Find("Right/SavePlane/OverSaveBtn").GetComponent<DSGameButton>();

        GameTimeValue = transform.Find("Right/SavePlane/SaveInfo/GameTimeValue").GetComponent<Label>();
        SaveTimeDayValue = transform.Find("Right/SavePlane/SaveInfo/SaveTimeDayValue").GetComponent<Label>();
        SaveTimeSecondValue = transform.Find("Right/SavePlane/SaveInfo/SaveTimeSecondValue").GetComponent<Label>();
        PassStageValue = transform.Find("Right/SavePlane/SaveInfo/PassStageValue").GetComponent<Label>();
        SavePassStageImage = transform.Find("Right/SavePlane/SaveImage").GetComponent<Image>();


        LanguageDropdown = transform.Find("Right/LanguagePlane/LanguageBG/LanguageDropdown").GetComponent<Dropdown>();
        LanguageLeft = transform.Find("Right/LanguagePlane/LanguageBG/LanguageLeft").GetComponent<DSGameButton>();
        LanguageRight = transform.Find("Right/LanguagePlane/LanguageBG/LanguageRight").GetComponent<DSGameButton>();
        LanguageLabel = transform.Find("Right/LanguagePlane/LanguageBG/Image/LanguageLabel").GetComponent<Label>();

        MapExplainBtn = transform.Find("Right/ExplainPlane/ButtonPlane/MapExplainBtn").GetComponent<DSSelectGameButton>();
        EnemyExplainBtn = transform.Find("Right/ExplainPlane/ButtonPlane/EnemyExplainBtn").GetComponent<DSSelectGameButton>();
        SkillExplainBtn = transform.Find("Right/ExplainPlane/ButtonPlane/SkillExplainBtn").GetComponent<DSSelectGameButton>();
        ItemExplainBtn = transform.Find("Right/ExplainPlane/ButtonPlane/ItemExplainBtn").GetComponent<DSSelectGameButton>();
        StaffButton = transform.Find("Right/ExplainPlane/TopButton/StaffButton").GetComponent<DSSelectGameButton>();
        GameGuideButton = transform.Find("Right/ExplainPlane/TopButton/GameGuideButton").GetComponent<DSSelectGameButton>();

        LeftBtn = transform.Find("Right/ExplainPlane/DetailExplainPlane/Skill/LeftBtn").GetComponent<DSGameButton>();
        RitghtBtn = transform.Find("Right/ExplainPlane/DetailExplainPlane/Skill/RitghtBtn").GetComponent<DSGameButton>();

        ButtonPlane = transform.Find("Right/ExplainPlane/ButtonPlane").GetComponent<CanvasGroup>();
        Map = transform.Find("Right/ExplainPlane/DetailExplainPlane/Map").GetComponent<CanvasGroup>();
        Enemy = transform.Find("Right/ExplainPlane/DetailExplainPlane/Enemy").GetComponent<CanvasGroup>();
        Skill = transform.Find("Right/ExplainPlane/DetailExplainPlane/Skill").GetComponent<CanvasGroup>();
        Item = transform.Find("Right/ExplainPlane/DetailExplainPlane/Item").GetComponent<CanvasGroup>();
        CV = transform.Find("Right/ExplainPlane/DetailExplainPlane/CV").GetComponent<CanvasGroup>();
        Skill1 = transform.Find("Right/ExplainPlane/DetailExplainPlane/Skill/Skill1").GetComponent<CanvasGroup>();
        Skill2 = transform.Find("Right/ExplainPlane/DetailExplainPlane/Skill/Skill2").GetComponent<CanvasGroup>();
        Skill3 = transform.Find("Right/ExplainPlane/DetailExplainPlane/Skill/Skill3").GetComponent<CanvasGroup>();

        // List order here is the paging order for ShowSkillExplainLeft and ShowSkillExplainRight.
        SkillCanvasList.Add(Skill1);
        SkillCanvasList.Add(Skill2);
        SkillCanvasList.Add(Skill3);
    }

    /// <summary>
    /// 初始化处理界面组件间按钮和界面的绑定
    /// </summary>
    private void InitPlaneComponent()
    {
        // Each SettingUIConfig pairs a left tab button with its right panel. The chained
        // assignment also stores the button in its own field.
        SettingUIConfig SoundPlaneConfig = new SettingUIConfig();
        SoundPlaneConfig.LeftBtn = SoundPlaneBtn = transform.Find("Left/SoundPlaneBtn").GetComponent<DSSelectGameButton>();
        SoundPlaneConfig.RightTran = transform.Find("Right/SoundPlane");
        OPtionUIDic.Add(SoundPlaneConfig.LeftBtn.name, SoundPlaneConfig);


        SettingUIConfig ImagePlaneConfig = new SettingUIConfig();
        ImagePlaneConfig.LeftBtn = ImagePlaneBtn = transform.Find("Left/ImagePlaneBtn").GetComponent<DSSelectGameButton>();
        ImagePlaneConfig.RightTran = transform.Find("Right/ImagePlane");
        OPtionUIDic.Add(ImagePlaneConfig.LeftBtn.name, ImagePlaneConfig);

        //这个选项和读取选项都是同一个界面
        SettingUIConfig SavePlaneConfig = new SettingUIConfig();
        SavePlaneConfig.LeftBtn = SavePlaneBtn = transform.Find("Left/SavePlaneBtn").GetComponent<DSSelectGameButton>();
        SavePlaneConfig.RightTran = transform.Find("Right/SavePlane");
        OPtionUIDic.Add(SavePlaneConfig.LeftBtn.name, SavePlaneConfig);

        // Load reuses the save panel transform. HideOtherPlane hides every entry before showing
        // one, so the shared panel still ends up visible.
        SettingUIConfig LoadPlaneConfig = new SettingUIConfig();
        LoadPlaneConfig.LeftBtn = LoadPlaneBtn = transform.Find("Left/LoadPlaneBtn").GetComponent<DSSelectGameButton>();
        LoadPlaneConfig.RightTran = transform.Find("Right/SavePlane");
        OPtionUIDic.Add(LoadPlaneConfig.LeftBtn.name, LoadPlaneConfig);


        SettingUIConfig LanguagePlaneConfig = new SettingUIConfig();
        LanguagePlaneConfig.LeftBtn = LanguagePlaneBtn = transform.Find("Left/LanguagePlaneBtn").GetComponent<DSSelectGameButton>();
        LanguagePlaneConfig.RightTran = transform.Find("Right/LanguagePlane");
        OPtionUIDic.Add(LanguagePlaneConfig.LeftBtn.name, LanguagePlaneConfig);

        SettingUIConfig ExplainPlaneConfig = new SettingUIConfig();
        ExplainPlaneConfig.LeftBtn = ExplainPlaneBtn = transform.Find("Left/ExplainPlaneBtn").GetComponent<DSSelectGameButton>();
        ExplainPlaneConfig.RightTran = transform.Find("Right/ExplainPlane");
        OPtionUIDic.Add(ExplainPlaneConfig.LeftBtn.name, ExplainPlaneConfig);
    }
    /// <summary>
    /// Loads save progress and starts option handling before any handler is bound.
    /// ButtonEventRegister then shows the sound panel from CurrentOption, and LoadOptionInfor runs
    /// last.
    /// </summary>
    public override void OpenPage(params object[] option)
    {
        base.OpenPage();
        Singletone<SaveLoad>.Instance.LoadGameProgress();
        Singletone<OptionManager>.Instance.StartOptionProgress();

        ButtonEventRegister();
        Singletone<OptionManager>.Instance.CurrentOption.LoadOptionInfor();
    }
    /// <summary>
    /// The first option selects the behaviour. Any bool, true or false, hides the save and load
    /// tabs. Any other value is unboxed as int and taken as the selected slot; a boxed value that
    /// is not int throws InvalidCastException. With no options, only the display and language views
    /// are refreshed.
    /// </summary>
    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        RefreshImagePlane();

        if (option.Length != 0)
        {
            if (option[0] is bool)
            {
                // These keys match the names of the objects found at "Left/SavePlaneBtn" and
                // "Left/LoadPlaneBtn" in InitPlaneComponent. Renaming those objects would make
                // this lookup throw KeyNotFoundException.
                OPtionUIDic["SavePlaneBtn"].LeftBtn.gameObject.SetActive(false);
                OPtionUIDic["LoadPlaneBtn"].LeftBtn.gameObject.SetActive(false);
            }
            else
            {
                //获取选中的ID刷新界面
                CurrentUISaveID = (int)option[0];
                // Refreshes the action buttons and the detail view for the newly chosen slot,
                // using the mode already stored in m_IsSave.
                RefreshSaveAndLoadBtn();
            }
        }
        RefreshLanguagePlane();
    }

    /// <summary>
    /// Starts on the sound panel, then binds every tab. Each tab hides all panels first, then shows
    /// its own and sets up its controls.
    /// </summary>
    private void ButtonEventRegister()
    {
        HideOtherPlane(SoundPlaneBtn.name);
        ShowSound();

        SavePlaneBtn.AddEvent(delegate
        {
            HideOtherPlane(SavePlaneBtn.name);
            ShowSaveOrLoad(true);
        });//调用方法（参数）方法体
        LoadPlaneBtn.AddEvent(delegate
        {
            HideOtherPlane(LoadPlaneBtn.name);
            ShowSaveOrLoad(false);
        });
        ImagePlaneBtn.AddEvent(delegate
        {
            HideOtherPlane(ImagePlaneBtn.name);
            ShowImagePlane();
            // ShowImagePlane rebuilds the dropdown and binds handlers; RefreshImagePlane then
            // syncs the caption, label and toggle with CurrentOption.
            RefreshImagePlane();
        });
        SoundPlaneBtn.AddEvent(delegate
        {
            HideOtherPlane(SoundPlaneBtn.name);
            ShowSound();
        });
        LanguagePlaneBtn.AddEvent(delegate
        {
            HideOtherPlane(LanguagePlaneBtn.name);
            // The dropdown is rebuilt before the label refresh, so the options reflect the current
            // LanguageList.
            SetLanguageOption();
            RefreshLanguagePlane();
        });
        ExplainPlaneBtn.AddEvent(delegate
        {
            HideOtherPlane(ExplainPlaneBtn.name);
            ShowExplain();
            RegisterLeftBtn();
        });
        ClosePageBtn.AddEvent(delegate
        {
            Singletone<UIManager>.Instance.CloseOptionPage();
        });
        QuitGameBtn.AddEvent(delegate
        {
            Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Double,
                1,
                // 选择【确定】弹出游戏提示“是否关闭游戏”，游戏将在选择【确定】后关闭
                19000,
                () =>
                {
                    // Application.Quit has no effect when running inside the Unity editor.
                    Application.Quit();
                }
            );
        });
    }
    /// <summary>
    /// 展示游戏图像设置界面，分辨率和窗口化设置界面
    /// </summary>
    private void ShowImagePlane()
    {
        SetResolutionOption();
        SetWindOption();
    }
    /// <summary>
    /// 窗口化和分辨率界面的刷新
    /// </summary>
    private void RefreshImagePlane()
    {
        Singletone<OptionManager>.Instance.Resolution();

        GameResolution resolution = Singletone<OptionManager>.Instance.CurrentOption.ResolutionList[Singletone<OptionManager>.Instance.CurrentOption.ResulutionCount];
        ResolutionDropdown.captionText.text = resolution.Name;
        ResolutionLabel.LabelText = resolution.Name;
        if (Singletone<OptionManager>.Instance.CurrentOption.IsWindow == 0)
        {
            WindowLabel.Key = 14003;
            IsWindowToggle.isOn = false;
        }
        else
        {
            WindowLabel.Key = 14004;
            IsWindowToggle.isOn = true;
        }
    }
    /// <summary>
    /// 窗口化的设置回调
    /// </summary>
    private void SetWindOption()
    {
        IsWindowToggle.onValueChanged.AddListener(delegate (bool window)
        {
            if (window)
            {
                Singletone<OptionManager>.Instance.FixWindow(1);
            }
            else
            {
                Singletone<OptionManager>.Instance.FixWindow(0);
            }
        });
        WindowLeft.AddEvent(delegate
        {
            if (Singletone<OptionManager>.Instance.CurrentOption.IsWindow == 0)
            {
                Singletone<OptionManager>.Instance.FixWindow(1);
            }
            else
            {
                Singletone<OptionManager>.Instance.FixWindow(0);
            }
            EventManager.SendEvent(EventTypeName.SettingPageView_Event);
        });
        WindowRight.AddEvent(delegate
        {
            if (Singletone<OptionManager>.Instance.CurrentOption.IsWindow == 0)
            {
                Singletone<OptionManager>.Instance.FixWindow(1);
            }
            else
            {
                Singletone<OptionManager>.Instance.FixWindow(0);
            }
            EventManager.SendEvent(EventTypeName.SettingPageView_Event);
        });
    }
    /// <summary>
    /// 分辨率的设置界面回调
    /// </summary>
    private void SetResolutionOption()
    {
        // Clearing the options and runtime listeners first keeps repeated visits from duplicating
        // dropdown entries or stacking SwitchResolution calls.
        ResolutionDropdown.ClearOptions();
        ResolutionDropdown.onValueChanged.RemoveAllListeners();
        List<Dropdown.OptionData> ResolutionNameList = new List<Dropdown.OptionData>();
        for (int i = 0; i < Singletone<OptionManager>.Instance.CurrentOption.ResolutionList.Count; i++)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = Singletone<OptionManager>.Instance.CurrentOption.ResolutionList[i].Name;
            ResolutionNameList.Add(option);
        }
        ResolutionDropdown.AddOptions(ResolutionNameList);
        ResolutionDropdown.onValueChanged.AddListener(delegate (int index)
        {
            Singletone<OptionManager>.Instance.SwitchResolution(index);
        });
        // Sizes the dropdown list at 70 units per entry. For example, four resolutions give a
        // template height of 280.
        ResolutionDropdown.template.sizeDelta = new Vector2(ResolutionDropdown.template.sizeDelta.x, 70 * Singletone<OptionManager>.Instance.CurrentOption.ResolutionList.Count);
        // Set after the listener is attached. UnityEngine.UI.Dropdown raises onValueChanged when
        // an assignment changes the value, so this line can call SwitchResolution itself.
        ResolutionDropdown.value = Singletone<OptionManager>.Instance.CurrentOption.ResulutionCount;

        // Steps forward and wraps to the start. With three resolutions, index 2 goes to 0. The new
        // index goes through SwitchResolution rather than being written here.
        ImageLeft.AddEvent(delegate
        {
            int count = Singletone<OptionManager>.Instance.CurrentOption.ResulutionCount;
            if (count < Singletone<OptionManager>.Instance.CurrentOption.ResolutionList.Count - 1)
            {
                count++;
            }
            else
            {
                count = 0;
            }
            Singletone<OptionManager>.Instance.SwitchResolution(count);
        });

        // Steps backward and wraps to the end. With three resolutions, index 0 goes to 2.
        ImageRight.AddEvent(delegate
        {
            int count = Singletone<OptionManager>.Instance.CurrentOption.ResulutionCount;
            if (count > 0)
            {
                count--;
            }
            else
            {
                count = Singletone<OptionManager>.Instance.CurrentOption.ResolutionList.Count - 1;
            }
            Singletone<OptionManager>.Instance.SwitchResolution(count);
        });
    }
    /// <summary>
    /// 展示实效插嘴和高度等设置界面
    /// </summary>
    private void ShowSound()
    {
        MusicSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.BGMPoint * 100).ToString();
        SpeakSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint * 100).ToString();
        SoundSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.SoundPoint * 100).ToString();

        if (Singletone<OptionManager>.Instance.CurrentOption.BGMPoint >= 1)
        {
            MusicSliderValue.LabelText = "100";
        }
        if (Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint >= 1)
        {
            SpeakSliderValue.LabelText = "100";
        }
        if (Singletone<OptionManager>.Instance.CurrentOption.SoundPoint >= 1)
        {
            SoundSliderValue.LabelText = "100";
        }
        MusicLeft.AddEvent(delegate
        {
            // The unclamped result is written first, and FixMusic then clamps it. At 0.05, one
            // step down gives -0.05, which is stored as 0 and labelled "0".
            Singletone<OptionManager>.Instance.CurrentOption.BGMPoint -= 0.1f;
            FixMusic(Singletone<OptionManager>.Instance.CurrentOption.BGMPoint);
            MusicSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.BGMPoint * 100).ToString();
        });
        MusicRight.AddEvent(delegate
        {
            Singletone<OptionManager>.Instance.CurrentOption.BGMPoint += 0.1f;
            FixMusic(Singletone<OptionManager>.Instance.CurrentOption.BGMPoint);
            MusicSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.BGMPoint * 100).ToString();
        });
        SpeakLeft.AddEvent(delegate
        {
            Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint -= 0.1f;
            FixSpeak(Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint);
            SpeakSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint * 100).ToString();
        });
        SpeakRight.AddEvent(delegate
        {
            Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint += 0.1f;
            FixSpeak(Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint);
            SpeakSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint * 100).ToString();
        });
        SoundLeft.AddEvent(delegate
        {
            Singletone<OptionManager>.Instance.CurrentOption.SoundPoint -= 0.1f;
            FixSound(Singletone<OptionManager>.Instance.CurrentOption.SoundPoint);
            SoundSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.SoundPoint * 100).ToString();
        });
        SoundRight.AddEvent(delegate
        {
            Singletone<OptionManager>.Instance.CurrentOption.SoundPoint += 0.1f;
            FixSound(Singletone<OptionManager>.Instance.CurrentOption.SoundPoint);
            SoundSliderValue.LabelText = Mathf.RoundToInt(Singletone<OptionManager>.Instance.CurrentOption.SoundPoint * 100).ToString();
        });
        MusicSlider.value = Singletone<OptionManager>.Instance.CurrentOption.BGMPoint;
        SpeakSlider.value = Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint;
        SoundSlider.value = Singletone<OptionManager>.Instance.CurrentOption.SoundPoint;
    }

    /// <summary>
    /// Clamps to the 0–1 range, writes the result back to CurrentOption and has AudioManager apply
    /// the volumes. FixSound and FixSpeak do the same for their own fields.
    /// </summary>
    private void FixMusic(float Point)
    {
        if (Point >= 1)
        {
            Point = 1;
        }
        else if (Point <= 0)
        {
            Point = 0;
        }
        Singletone<OptionManager>.Instance.CurrentOption.BGMPoint = Point;
        Singletone<AudioManager>.Instance.SetVolume();
    }
    /// <summary>
    /// 界面滑动时修正音乐
    /// </summary>
    /// <param name="Point"></param>
    private void FixSound(float Point)
    {
        if (Point >= 1)
        {
            Point = 1;
        }
        else if (Point <= 0)
        {
            Point = 0;
        }
        Singletone<OptionManager>.Instance.CurrentOption.SoundPoint = Point;
        Singletone<AudioManager>.Instance.SetVolume();
    }
    /// <summary>
    /// 界面滑动时修正音乐
    /// </summary>
    /// <param name="Point"></param>
    private void FixSpeak(float Point)
    {
        if (Point >= 1)
        {
            Point = 1;
        }
        else if (Point <= 0)
        {
            Point = 0;
        }
        Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint = Point;
        Singletone<AudioManager>.Instance.SetVolume();
    }

    /// <summary>
    /// 展示存读文件
    /// </summary>
    /// <param name="IsSave"></param>
    private void ShowSaveOrLoad(bool IsSave)
    {
        m_IsSave = IsSave;
        // Both shortcut buttons are disabled first, so only the one enabled below for the current
        // mode stays usable.
        LoadAutoSaveBtn.enabled = false;
        NewSaveBtn.enabled = false;
        DeletSaveBtn.AddEvent(() =>
        {
            Singletone<SaveLoad>.Instance.DeleteData(CurrentUISaveID, () =>
            {
                LoadSaveFile(m_IsSave);
            });
        });
        if (IsSave)
        {
            OverSaveBtn.AddEvent(delegate
            {
                Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Double,
                    //选择【确定】弹出“是否覆盖存档？游戏将在选择【确定】后保存”
                    0,
                    19004,
                    () =>
                    {
                        // Overwrite and new save both end in the same UIChoiceSave call on the
                        // selected slot. Only the message text ID differs.
                        Singletone<SaveWrite>.Instance.UIChoiceSave(CurrentUISaveID);
                    });

            });
            SaveBtn.AddEvent(delegate
            {
                Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Double,
                    //选择【确定】弹出“是否保存游戏进度？游戏将在选择【确定】后保存”
                    0,
                    19003,
                    () =>
                    {
                        Singletone<SaveWrite>.Instance.UIChoiceSave(CurrentUISaveID);
                    });
            });
            // Sends an event named after this page's GameObject with argument 0. The new-slot
            // handler sends it again before marking its own select image.
            EventManager.SendEvent(name, 0);
            NewSaveBtn.enabled = true;
            NewSaveBtn.EnableClickImage();
            NewSaveBtn.AddEvent(delegate
            {
                HideSaveImage();
                EventManager.SendEvent(name, 0);
                NewSaveBtn.SelectImage.enabled = true;
                NewSaveBtn.EnableClickImage();
            });
        }
        else
        {
            LoadBtn.AddEvent(delegate
            {
                // Asks for confirmation only when the selected slot holds data. An empty slot gets
                // a single-button message instead, and nothing is loaded.
                if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(CurrentUISaveID))
                {
                    Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Double,
                    //选择【确定】弹出“是否读取存档记录？游戏将在选择【确定】后读取”
                   0,
                   19006,
                   () =>
                   {
                       Singletone<SaveLoad>.Instance.UISelectLoad(CurrentUISaveID);
                   });

                }
                else
                {
                    Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Single, 0, 20000, () => { });
                }
            });
            EventManager.SendEvent(name, 0);
            LoadAutoSaveBtn.enabled = true;
            LoadAutoSaveBtn.EnableClickImage();
            LoadAutoSaveBtn.AddEvent(delegate
            {
                HideSaveImage();
                EventManager.SendEvent(name, 0);
                LoadAutoSaveBtn.SelectImage.enabled = true;
                LoadAutoSaveBtn.EnableClickImage();
            });
        }
        // Widgets are shown in the new mode first; RefreshSaveAndLoadBtn then updates the action
        // buttons and details for CurrentUISaveID.
        LoadSaveFile(IsSave);
        RefreshSaveAndLoadBtn();
    }

    /// <summary>
    /// While widgetControlList is empty, creates five slot widgets under SaveObjTran with IDs 1 to
    /// 5. Later calls reuse those widgets, keeping each widget's ID and only switching the
    /// save/load mode.
    /// </summary>
    private void LoadSaveFile(bool isSave)
    {
        //第一次加载数据
        if (widgetControlList.Count <= 0)
        {
            for (int i = 0; i < 5; i++)
            {
                Singletone<UIManager>.Instance.LoadDynamicWidget(this, "SaveFileUI", SaveObjTran).GetComponent<SaveFileUIWidget>().ShowUI(isSave, i + 1);
            }
        }
        else
        {
            //重新刷新数据
            for (int i = 0; i < widgetControlList.Count; i++)
            {
                var widgetControl = widgetControlList[i].GetComponent<SaveFileUIWidget>();
                widgetControl.ShowUI(isSave, widgetControl.ID);
            }
        }
    }

    /// <summary>
    /// 存读界面的刷新
    /// </summary>
    private void RefreshSaveAndLoadBtn()
    {
        Log.D("存读当前存档文件" + CurrentUISaveID);
        LoadBtn.enabled = false;
        SaveBtn.enabled = false;
        OverSaveBtn.enabled = false;
        DeletSaveBtn.enabled = true;
        GameTimeValue.LabelText = "0";
        SaveTimeDayValue.LabelText = "00/00/00";
        SaveTimeSecondValue.LabelText = string.Format("{0}:{1}:{2}", 0, 0, 0);
        PassStageValue.LabelText = "0";
        if (m_IsSave)
        {
            if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(CurrentUISaveID))
            {
                OverSaveBtn.enabled = true;

                SaveObject saveObj = Singletone<SaveLoad>.Instance.SaveObjectDic[CurrentUISaveID];
                GameTimeValue.LabelText = saveObj.GameTime.ToString();
                SaveTimeDayValue.LabelText = saveObj.SaveDate.Date.ToString();
                // Fields are formatted without padding, so 9 h 5 min 3 s shows as 9:5:3.
                SaveTimeSecondValue.LabelText = string.Format("{0}:{1}:{2}", saveObj.SaveDate.Hour, saveObj.SaveDate.Minute, saveObj.SaveDate.Second);
                PassStageValue.LabelText = saveObj.PassStageID.ToString();
                // The sprite name is ResourcePath.StageSave followed by whatever StageManager
                // returns for the slot's PassStageID.
                SavePassStageImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageSave + Singletone<StageManager>.Instance.GetPassStageSaveImageForStart(saveObj.PassStageID));
            }
            else
            {
                SaveBtn.enabled = true;
                SavePassStageImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageSaveDefault);
            }
        }
        else
        {
            // Enabled even for an empty slot; the load handler then shows the single-button notice
            // instead of loading.
            LoadBtn.enabled = true;
            if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(CurrentUISaveID))
            {
                SaveObject saveObj = Singletone<SaveLoad>.Instance.SaveObjectDic[CurrentUISaveID];
                GameTimeValue.LabelText = saveObj.GameTime.ToString();
                SaveTimeDayValue.LabelText = saveObj.SaveDate.Date.ToString();
                SaveTimeSecondValue.LabelText = string.Format("{0}:{1}:{2}", saveObj.SaveDate.Hour, saveObj.SaveDate.Minute, saveObj.SaveDate.Second);
                PassStageValue.LabelText = saveObj.PassStageID.ToString();
                SavePassStageImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageSave + Singletone<StageManager>.Instance.GetPassStageSaveImageForStart(saveObj.PassStageID));
            }
            else
            {
                SavePassStageImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageSaveDefault);
            }

        }

    }

    /// <summary>
    /// Calls Hide on every slot widget. The shortcut handlers do this before marking their own
    /// button as selected.
    /// </summary>
    private void HideSaveImage()
    {
        for (int i = 0; i < widgetControlList.Count; i++)
        {
            var widgetControl = widgetControlList[i].GetComponent<SaveFileUIWidget>();
            widgetControl.Hide();
        }
    }

    /// <summary>
    /// 语言选项内容回调
    /// </summary>
    private void SetLanguageOption()
    {
        LanguageDropdown.ClearOptions();
        LanguageDropdown.onValueChanged.RemoveAllListeners();
        List<Dropdown.OptionData> LanguageNameList = new List<Dropdown.OptionData>();
        for (int i = 0; i < Singletone<OptionManager>.Instance.CurrentOption.LanguageList.Count; i++)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = LocalizationManager.Instance.GetText(Singletone<OptionManager>.Instance.CurrentOption.LanguageList[i]);
            LanguageNameList.Add(option);
        }
        LanguageDropdown.AddOptions(LanguageNameList);
        LanguageDropdown.onValueChanged.AddListener(delegate (int index)
        {
            Singletone<OptionManager>.Instance.SwitchLanguage(index);
        });
        LanguageDropdown.template.sizeDelta = new Vector2(LanguageDropdown.template.sizeDelta.x, 70 * Singletone<OptionManager>.Instance.CurrentOption.LanguageList.Count);
        // As with the resolution dropdown, this assignment can fire SwitchLanguage through the
        // listener attached above.
        LanguageDropdown.value = Singletone<OptionManager>.Instance.CurrentOption.LanguageCount;

        LanguageLeft.AddEvent(delegate
        {
            int count = Singletone<OptionManager>.Instance.CurrentOption.LanguageCount;
            if (count < Singletone<OptionManager>.Instance.CurrentOption.LanguageList.Count - 1)
            {
                count++;
            }
            else
            {
                count = 0;
            }
            Singletone<OptionManager>.Instance.SwitchLanguage(count);
        });

        LanguageRight.AddEvent(delegate
        {
            int count = Singletone<OptionManager>.Instance.CurrentOption.LanguageCount;
            if (count > 0)
            {
                count--;
            }
            else
            {
                count = Singletone<OptionManager>.Instance.CurrentOption.LanguageList.Count - 1;
            }
            Singletone<OptionManager>.Instance.SwitchLanguage(count);
        });
    }
    /// <summary>
    /// 语言类型刷新
    /// </summary>
    private void RefreshLanguagePlane()
    {
        LanguageLabel.Key = Singletone<OptionManager>.Instance.CurrentOption.LanguageList[Singletone<OptionManager>.Instance.CurrentOption.LanguageCount];
        Singletone<OptionManager>.Instance.Language();
    }
    /// <summary>
    /// Opening help marks the guide and map buttons and shows the map view by default, since
    /// HideRightInformaiton has just hidden every detail view.
    /// </summary>
    private void ShowExplain()
    {
        GameGuideButton.EnableClickImage();
        MapExplainBtn.EnableClickImage();
        HideRightInformaiton();
        Map.alpha = 1;
        Map.blocksRaycasts = true;
    }
    /// <summary>
    /// Each category hides all detail views, then shows one. HideRightInformaiton leaves
    /// ButtonPlane unchanged, so the staff button hides the category list itself and the guide
    /// button restores it together with the map view.
    /// </summary>
    private void RegisterLeftBtn()
    {
        MapExplainBtn.AddEvent(delegate
        {
            HideRightInformaiton();
            Map.alpha = 1;
            Map.blocksRaycasts = true;
        });
        EnemyExplainBtn.AddEvent(delegate
        {
            HideRightInformaiton();
            Enemy.alpha = 1;
            Enemy.blocksRaycasts = true;
        });
        SkillExplainBtn.AddEvent(delegate
        {
            HideRightInformaiton();
            Skill.alpha = 1;
            Skill.blocksRaycasts = true;
            // Resets paging to the first skill page each time the skill category is opened.
            SetAndShowSkill();
        });
        ItemExplainBtn.AddEvent(delegate
        {
            HideRightInformaiton();
            Item.alpha = 1;
            Item.blocksRaycasts = true;
        });
        StaffButton.AddEvent(delegate
        {
            HideRightInformaiton();

            CV.alpha = 1;
            CV.blocksRaycasts = true;
            ButtonPlane.alpha = 0;
            ButtonPlane.blocksRaycasts = false;
        });
        GameGuideButton.AddEvent(delegate
        {
            HideRightInformaiton();

            ButtonPlane.alpha = 1;
            ButtonPlane.blocksRaycasts = true;
            Map.alpha = 1;
            Map.blocksRaycasts = true;
        });
    }
    /// <summary>
    /// 隐藏说明界面右侧的具体内容
    /// </summary>
    private void HideRightInformaiton()
    {
        Map.alpha = 0;
        Map.blocksRaycasts = false;
        Enemy.alpha = 0;
        Enemy.blocksRaycasts = false;
        Skill.alpha = 0;
        Skill.blocksRaycasts = false;
        Item.alpha = 0;
        Item.blocksRaycasts = false;
        CV.alpha = 0;
        CV.blocksRaycasts = false;
    }
    /// <summary>
    /// 设置技能界面的按钮监听
    /// </summary>
    private void SetAndShowSkill()
    {
        Skill1.alpha = 1;
        SkillExplainCount = 0;
        for (int i = 0; i < SkillCanvasList.Count; i++)
        {
            SkillCanvasList[i].alpha = 0;
        }
        SkillCanvasList[SkillExplainCount].alpha = 1;

        LeftBtn.AddEvent(delegate
        {
            ShowSkillExplainLeft();
        });
        RitghtBtn.AddEvent(delegate
        {
            ShowSkillExplainRight();
        });
    }

    /// <summary>
    /// Fades the current page out over 0.2 s. Only when that tween completes does it move the index
    /// back, wrapping from 0 to Count-1 (0 to 2 with three pages), and fade the new page in over
    /// 0.2 s. A page change therefore takes 0.4 s in total.
    /// </summary>
    private void ShowSkillExplainLeft()
    {
        SkillCanvasList[SkillExplainCount].DOFade(0, 0.2f).OnComplete(delegate
        {
            if (SkillExplainCount <= 0)
            {
                SkillExplainCount = SkillCanvasList.Count - 1;
            }
            else
            {
                SkillExplainCount--;
            }

            SkillCanvasList[SkillExplainCount].DOFade(1, 0.2f);
        });
    }
    private void ShowSkillExplainRight()
    {
        // Moves the index forward the same way, wrapping from the last page back to 0. The index
        // changes inside OnComplete, so it still names the old page during the fade-out.
        SkillCanvasList[SkillExplainCount].DOFade(0, 0.2f).OnComplete(delegate
        {
            if (SkillExplainCount >= SkillCanvasList.Count - 1)
            {
                SkillExplainCount = 0;
            }
            else
            {
                SkillExplainCount++;
            }

            SkillCanvasList[SkillExplainCount].DOFade(1, 0.2f);
        });
    }

    //绑定界面按键
    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent Key = new KeyUIEvent();
        Key.key_UI_KeyType = Key_UI_KeyType.Escap;
        Key.key_UI_UIType = Key_UI_UIType.CloseSetting;
        keyUIEventList.Add(Key);

        IsHaveBottomKeyNotice = false;
    }

    /// <summary>
    /// Saves the player's options before OptionManager ends option handling.
    /// </summary>
    public override void ClosePage()
    {
        base.ClosePage();
        Singletone<OptionManager>.Instance.PlayerGameOptionSave();
        Singletone<OptionManager>.Instance.EndOptionHandle();
    }

    /// <summary>
    /// Hides every registered panel, then shows the one keyed by name. An unknown name leaves all
    /// panels hidden.
    /// </summary>
    public void HideOtherPlane(string name)
    {
        foreach (var item in OPtionUIDic)
        {
            item.Value.Hide();
        }
        if (OPtionUIDic.ContainsKey(name))
        {
            OPtionUIDic[name].Show();
        }
    }
}
