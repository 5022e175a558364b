/*
 * The game's start. Awake loads the data tables and the options, inits the managers in the order
 * their comments ask for (data before the managers that read it, SaveLoad before StageManager,
 * CGShowManager before StageManager, Init before SaveInit, Steam before achievements, UIManager
 * before KeyUIManager) and opens the title page. Update drives TimeManager, which drives the rest,
 * and the key and camera input. LoadSaveAfterInit re-inits the managers that carry progress from
 * SaveLoad's current save.
 */
using UnityEngine;

public class GameMain : MonoBehaviour
{
    public static GameMain Instance;

    public GameObject UIRoot;

    private void Awake()
    {
        Instance = this;
        UIRoot = transform.Find("UIRoot").gameObject;

        Singletone<DataLoad>.Instance.DataLoadforTxt();
        Singletone<DataLoad>.Instance.AllDataLoad();

        Singletone<OptionManager>.Instance.StartOptionProgress();
        Singletone<AudioManager>.Instance.Init();
        Singletone<SaveLoad>.Instance.Init();
        Singletone<CGShowManager>.Instance.Init();
        Singletone<TalkManager>.Instance.Init();
        Singletone<TutorialManager>.Instance.Init();
        LoadSaveAfterInit();

        gameObject.AddComponent<SteamManager>();
        Singletone<AchivementManager>.Instance.Init();
        Singletone<CameraManager>.Instance.Init();
        Singletone<UIManager>.Instance.Init(UIRoot.transform);
        Singletone<KeyUIManager>.Instance.Init();

        Singletone<UIManager>.Instance.GoPage<GameStartPageView, PageControlBase>(UILayer.SceneLevel);
    }

    private void Update()
    {
        Singletone<TimeManager>.Instance.Update();
        Singletone<KeyUIManager>.Instance.KeyControllerUI();
        if (Singletone<UIManager>.Instance.m_WindowBase != null && Singletone<UIManager>.Instance.m_WindowBase.CurrentPageData != null)
        {
            Singletone<CameraManager>.Instance.MoveCamera();
        }
    }

    public void LoadSaveAfterInit()
    {
        Singletone<CGShowManager>.Instance.InitPlayerCG();
        Singletone<StageManager>.Instance.Init();
        Singletone<TutorialManager>.Instance.SaveInit();
        Singletone<LevelManager>.Instance.Init();
        Singletone<TimeManager>.Instance.InitTime();
    }
}
