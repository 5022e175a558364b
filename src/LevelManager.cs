/*
 * Builds and runs one puzzle level at a time. Init loads every map-piece and level-config row
 * once, then a StartGame variant selects the stage. That variant builds tile objects into SBDic,
 * links each tile to its grid neighbours, spawns finish points, enemy, boxes and gold into
 * boxBaseList, creates the player, fits the camera to the map sprite, opens the battle HUD, picks
 * music and collects guide pages. Update drives player movement while the state is Progressing,
 * and the tween helpers turn grid coordinates into local positions. LevelEnd destroys what a start
 * created and has to run before the next start, because SBDic.Add rejects repeated tile IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// One guide page for the current stage: a localized text ID, a title ID and the image loaded for
/// it, filled only by InitGameGuideInfor.
/// </summary>
public class GameGuide
{
    public int TextID;
    public Sprite GuideImage;

    public int TitleID;
}

public class LevelManager : Singletone<LevelManager>
{
    /// <summary>
    /// Defaults to true; in this class it is only read and written through IsAIAndPlayMove.
    /// </summary>
    private bool isAIAndPlayMove = true;

    /// <summary>
    /// Starts as End, so Update moves nothing and Win does nothing until a StartGame variant sets
    /// Progressing.
    /// </summary>
    public PlayState m_PlayState = PlayState.End;
    /// <summary>
    /// Per-level copy of the save's GoldList values, rebuilt by InitGold on every start, so
    /// changing an entry here leaves the save list untouched.
    /// </summary>
    public List<int> GoldCount = new List<int>();
    public List<GameGuide> GameGuideList = new List<GameGuide>();
    public bool isGetGold;
    /// <summary>
    /// Loaded from the current save object in Init, and not refreshed by anything else in this
    /// class.
    /// </summary>
    public int PassCount;

    /// <summary>
    /// Counts replays toward the skip prompt in AddReplay; StartGameForUI and
    /// StartGameForSelectStage reset it, while StartGame keeps the running total.
    /// </summary>
    public int RePlayCount;
    private List<LevelConfig_Data> leveConfig_Datas = new List<LevelConfig_Data>();
    public bool isDrag;
    public string LevelName;
    private int playerStep;

    /// <summary>
    /// Cleared in LevelEnd; nothing in this class adds to it.
    /// </summary>
    public List<FinMap> finMaps = new List<FinMap>();
    private EnemyBase m_enemyBase;
    private PlayerBase m_playerBase;
    private SpriteRenderer m_Map_SpriteRenderer;
    private List<MapPiece_Data> mapPiece_Datas = new List<MapPiece_Data>();

    /// <summary>
    /// World units per grid cell: every move helper multiplies grid X and Y by this, so cell (4,
    /// -1) lands at local (10, -2.5).
    /// </summary>
    private readonly float NormalCount = 2.5f;

    /// <summary>
    /// Every tile of the running level, keyed by its MapPiece_Data.ID; Add throws on a repeated ID,
    /// so the dictionary must be emptied by LevelEnd between levels.
    /// </summary>
    public Dictionary<int, SceneBase> SBDic = new Dictionary<int, SceneBase>();

    /// <summary>
    /// Finish points, enemy, boxes and gold of the running level, kept sorted by boxType after
    /// StartInitLevelBox.
    /// </summary>
    public List<BoxBase> boxBaseList = new List<BoxBase>();
    public Transform LevelRoot;

    public bool IsAIAndPlayMove
    {
        get => isAIAndPlayMove;
        set => isAIAndPlayMove = value;
    }

    public float LevelNormalCount => NormalCount;

    public int PlayerStep
    {
        get => playerStep;
        set => playerStep = value;
    }

    public EnemyBase EnemyBase => m_enemyBase;

    public PlayerBase PlayerBase => m_playerBase;

    public void Init()
    {
        // Both tables are filtered by LevelID on every start, so Init must run first; without it
        // the lists stay empty, no tiles or pieces are built and the player row lookup finds
        // nothing.
        mapPiece_Datas = DataToObject<MapPiece_Data>.GetDataAllList();
        leveConfig_Datas = DataToObject<LevelConfig_Data>.GetDataAllList();
        PassCount = Singletone<SaveLoad>.Instance.CurrentSaveObject.PassCount;
    }

    /// <summary>
    /// Starts a level without resetting RePlayCount, so repeated starts of the same level keep
    /// adding to it for AddReplay. The order matters: the stage is chosen before the map reads its
    /// MapPosition, tiles exist before InitSearchMap links them, and the camera is fitted only
    /// after the map sprite is set.
    /// </summary>
    public void StartGame(int _LevelID)
    {
        InitGold();
        // Level names are localized under 18000 plus the level ID, so level 7 reads text 18007.
        LevelName = LocalizationManager.Instance.GetText(18000 + _LevelID);
        isDrag = false;
        m_PlayState = PlayState.Progressing;
        // The dictionary indexer throws KeyNotFoundException for a level ID with no stage entry,
        // before any object is built.
        Singletone<StageManager>.Instance.CureentStage = Singletone<StageManager>.Instance.Stage_DataDic[_LevelID];

        PlayerStep = 0;
        StartInitLevelMap(_LevelID);
        InitSearchMap();
        StartInitLevelBox(_LevelID);

        m_playerBase = new PlayerBase();
        // The player comes from the level's config row with Player == 1; Find returns the first
        // such row, or null when the level has none.
        var PlayerData = leveConfig_Datas.Find(p => p.LevelID == _LevelID && p.Player == 1);
        m_playerBase.Init(PlayerData);

        // The camera's movement bounds come from the map sprite's size and position, so the
        // background set in StartInitLevelMap must already be in place.
        Singletone<CameraManager>.Instance.SetCameraMoveLine(m_Map_SpriteRenderer.size.x, m_Map_SpriteRenderer.size.y,
            m_Map_SpriteRenderer.gameObject.transform.position);

        Singletone<UIManager>.Instance.GoPage<BattlePageView, EnterAnimationPageControl>(UILayer.HudLevel);

        Singletone<AudioManager>.Instance.InterruptCGSound();
        // Special stages share one BGM; every other stage picks its track from the CGName of its
        // stage CG data.
        if (Singletone<StageManager>.Instance.CureentStage.StageAttribute == StageAttribute.Speical)
            Singletone<AudioManager>.Instance.PlayBGM(AudioType.SpeciBGM);
        else
            Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM +
                                                      Singletone<StageManager>.Instance.CureentStage.CGShow
                                                          .cGAnimation_Data.CGName);
        // Runs last, after CureentStage has been set for this level.
        InitGameGuideInfor();
    }

    /// <summary>
    /// Same sequence as StartGame, but RePlayCount is reset and the HUD page is opened with the
    /// extra true argument; Win uses this to restart a special stage.
    /// </summary>
    public void StartGameForUI(int _LevelID)
    {
        RePlayCount = 0;
        InitGold();
        LevelName = LocalizationManager.Instance.GetText(18000 + _LevelID);
        isDrag = false;
        m_PlayState = PlayState.Progressing;
        Singletone<StageManager>.Instance.CureentStage = Singletone<StageManager>.Instance.Stage_DataDic[_LevelID];

        PlayerStep = 0;
        StartInitLevelMap(_LevelID);
        InitSearchMap();
        StartInitLevelBox(_LevelID);

        m_playerBase = new PlayerBase();
        var PlayerData = leveConfig_Datas.Find(p => p.LevelID == _LevelID && p.Player == 1);
        m_playerBase.Init(PlayerData);


        Singletone<CameraManager>.Instance.SetCameraMoveLine(m_Map_SpriteRenderer.size.x, m_Map_SpriteRenderer.size.y,
            m_Map_SpriteRenderer.gameObject.transform.position);

        Singletone<UIManager>.Instance.GoPage<BattlePageView, EnterAnimationPageControl>(UILayer.HudLevel, true);
        Singletone<AudioManager>.Instance.InterruptCGSound();
        if (Singletone<StageManager>.Instance.CureentStage.StageAttribute == StageAttribute.Speical)
            Singletone<AudioManager>.Instance.PlayBGM(AudioType.SpeciBGM);
        else
            Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM +
                                                      Singletone<StageManager>.Instance.CureentStage.CGShow
                                                          .cGAnimation_Data.CGName);
        InitGameGuideInfor();
    }


    /// <summary>
    /// Same sequence as StartGame, with RePlayCount reset to 0 so the skip prompt counts from a
    /// fresh entry.
    /// </summary>
    public void StartGameForSelectStage(int _LevelID)
    {
        RePlayCount = 0;
        InitGold();
        LevelName = LocalizationManager.Instance.GetText(18000 + _LevelID);
        isDrag = false;
        m_PlayState = PlayState.Progressing;
        Singletone<StageManager>.Instance.CureentStage = Singletone<StageManager>.Instance.Stage_DataDic[_LevelID];

        PlayerStep = 0;
        StartInitLevelMap(_LevelID);
        InitSearchMap();
        StartInitLevelBox(_LevelID);

        m_playerBase = new PlayerBase();
        var PlayerData = leveConfig_Datas.Find(p => p.LevelID == _LevelID && p.Player == 1);
        m_playerBase.Init(PlayerData);

        Singletone<CameraManager>.Instance.SetCameraMoveLine(m_Map_SpriteRenderer.size.x, m_Map_SpriteRenderer.size.y,
            m_Map_SpriteRenderer.gameObject.transform.position);

        Singletone<UIManager>.Instance.GoPage<BattlePageView, EnterAnimationPageControl>(UILayer.HudLevel);

        Singletone<AudioManager>.Instance.InterruptCGSound();
        if (Singletone<StageManager>.Instance.CureentStage.StageAttribute == StageAttribute.Speical)
            Singletone<AudioManager>.Instance.PlayBGM(AudioType.SpeciBGM);
        else
            Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM +
                                                      Singletone<StageManager>.Instance.CureentStage.CGShow
                                                          .cGAnimation_Data.CGName);
        InitGameGuideInfor();
    }

    /// <summary>
    ///     初始化地图
    /// </summary>
    private void StartInitLevelMap(int _LevelID)
    {
        // Only rows for this level are built; a row whose LandPiece matches none of the switch
        // cases gets no object and no SBDic entry, so it has no neighbours either.
        var levelmap = mapPiece_Datas.FindAll(p => p.LevelID == _LevelID);
        LevelRoot = GameMain.Instance.transform.Find("LevelManager/LevelRoot");

        m_Map_SpriteRenderer = GameMain.Instance.transform.Find("LevelManager/LevelRoot/MapBG")
            .GetComponent<SpriteRenderer>();
        // The background sprite is loaded by the name "BG" plus the level ID, and its shadow by
        // the same name with "_yinying" appended.
        m_Map_SpriteRenderer.sprite =
            Singletone<ResourceLoadManager>.Instance.ResourceLoadMap("BG" + _LevelID.ToString());
        m_Map_SpriteRenderer.transform.localPosition = new Vector3(
            Singletone<StageManager>.Instance.CureentStage.stage_Data.MapPositionX,
            Singletone<StageManager>.Instance.CureentStage.stage_Data.MapPositionY,
            m_Map_SpriteRenderer.transform.localPosition.z);
        GameMain.Instance.transform.Find("LevelManager/LevelRoot/MapBG/MapShadow").GetComponent<SpriteRenderer>()
            .sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadMap("BG" + _LevelID.ToString() +
                "_yinying");

        for (var i = 0; i < levelmap.Count; i++)
            switch ((MapType)levelmap[i].LandPiece)
            {
                case MapType.Lan:
                    InitMapPiece<Land>(levelmap[i], LevelRoot);
                    break;
                case MapType.Pitfull:
                    InitMapPiece<Pitfall>(levelmap[i], LevelRoot);
                    break;
                case MapType.Unlan:
                    InitMapPiece<UnLand>(levelmap[i], LevelRoot);
                    break;
                case MapType.Wall:
                    InitMapPiece<Wall>(levelmap[i], LevelRoot);
                    break;
                case MapType.Fin:
                    InitMapPiece<FinMap>(levelmap[i], LevelRoot);
                    break;
            }
    }

    /// <summary>
    ///     初始化地图快
    /// </summary>
    private void InitMapPiece<M>(MapPiece_Data mapPiece_Data, Transform LevelRoot) where M : SceneBase, new()
    {
        // M is created with its parameterless constructor, given its data, and asked to build its
        // scene object under LevelRoot before it is registered by ID.
        var mapPiece = new M();
        mapPiece.MapPiece_Data = mapPiece_Data;
        mapPiece.InitObj(LevelRoot);
        SBDic.Add(mapPiece_Data.ID, mapPiece);
    }

    /// <summary>
    ///     搜索地图
    /// </summary>
    private void InitSearchMap()
    {
        // Each tile's neighbour list is cleared and rebuilt by scanning every tile for the four
        // orthogonal cells, so the cost grows with the square of the tile count. A tile at (2,3)
        // gets (3,3) as Right, (1,3) as Left, (2,4) as Up and (2,2) as Down. Two tiles on the same
        // cell would both be added.
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            item.Value.AdjoinScBList.Clear();
            var tempScene = item.Value;
            foreach (var _item in Singletone<LevelManager>.Instance.SBDic)
            {
                if (_item.Value.X == tempScene.X + 1 && _item.Value.Y == tempScene.Y)
                {
                    var directScene = new DirectScene();
                    directScene.directScene = _item.Value;
                    directScene.sceneDirectType = SceneDirectType.Right;
                    tempScene.AdjoinScBList.Add(directScene);
                }

                if (_item.Value.X == tempScene.X - 1 && _item.Value.Y == tempScene.Y)
                {
                    var directScene = new DirectScene();
                    directScene.directScene = _item.Value;
                    directScene.sceneDirectType = SceneDirectType.Left;
                    tempScene.AdjoinScBList.Add(directScene);
                }

                if (_item.Value.X == tempScene.X && _item.Value.Y == tempScene.Y + 1)
                {
                    var directScene = new DirectScene();
                    directScene.directScene = _item.Value;
                    directScene.sceneDirectType = SceneDirectType.Up;
                    tempScene.AdjoinScBList.Add(directScene);
                }

                if (_item.Value.X == tempScene.X && _item.Value.Y == tempScene.Y - 1)
                {
                    var directScene = new DirectScene();
                    directScene.directScene = _item.Value;
                    directScene.sceneDirectType = SceneDirectType.Down;
                    tempScene.AdjoinScBList.Add(directScene);
                }
            }
        }
    }

    /// <summary>
    ///     初始化本关卡的箱子
    /// </summary>
    private void StartInitLevelBox(int _LevelID)
    {
        // Each config row makes at most one of finish point, enemy or box, checked in that order,
        // and may add a Gold object besides, so one row can yield two entries.
        var levelconfig = leveConfig_Datas.FindAll(p => p.LevelID == _LevelID);
        LevelRoot = GameMain.Instance.transform.Find("LevelManager/LevelRoot");
        for (var i = 0; i < levelconfig.Count; i++)
        {
            if (levelconfig[i].Finish == 1)
            {
                var finishPoint = new FinishPoint();
                finishPoint.Init(levelconfig[i]);
                boxBaseList.Add(finishPoint);
            }
            else if (levelconfig[i].Boss > 0)
            {
                var enemy = new EnemyBase(levelconfig[i].Boss);
                // Only the last boss row of the level remains in m_enemyBase; with no boss row it
                // stays null, as LevelEnd left it.
                m_enemyBase = enemy;
                enemy.Init(levelconfig[i]);
                boxBaseList.Add(enemy);
            }
            else if (levelconfig[i].Box == 1)
            {
                var box = new MoveBox();
                box.Init(levelconfig[i]);
                boxBaseList.Add(box);
            }

            if (levelconfig[i].IsGold > 0)
            {
                var gold = new Gold();
                gold.Init(levelconfig[i]);
                boxBaseList.Add(gold);
            }
        }

        // OrderBy is a stable sort, so pieces with the same boxType keep their config-row order;
        // the new list replaces the old reference.
        boxBaseList = boxBaseList.OrderBy(p => p.boxType).ToList();
    }

    /// <summary>
    ///     //初始化金币
    /// </summary>
    private void InitGold()
    {
        // isGetGold is reset and GoldCount rebuilt from the save's GoldList, one entry per saved
        // value in the same order.
        GoldCount.Clear();
        isGetGold = false;
        for (var i = 0; i < Singletone<SaveLoad>.Instance.CurrentSaveObject.GoldList.Count; i++)
        {
            GoldCount.Add(Singletone<SaveLoad>.Instance.CurrentSaveObject.GoldList[i]);
        }
    }

    /// <summary>
    /// Replaces a tile with a new object of type T that keeps the old tile's data and sprite
    /// colour, then relinks all neighbours, because other tiles' AdjoinScBList still point at the
    /// old object. The tile's ID has to be in SBDic, or the indexer throws.
    /// </summary>
    public void ChangeMap<T>(SceneBase sceneBase) where T : SceneBase, new()
    {
        var newTile = new T();
        newTile.ChangeMapValue(sceneBase.MapPiece_Data);
        // The case is chosen from the LandPiece value after ChangeMapValue has copied the data in.
        // A Pitfull tile is rewritten to LandPiece Lan, marked IsFull and plays the FullMap sound;
        // an Unlan tile is rewritten to Pitfull.
        switch ((MapType)newTile.MapPiece_Data.LandPiece)
        {
            case MapType.Pitfull:
                newTile.MapPiece_Data.LandPiece = (int)MapType.Lan;
                newTile.IsFull = true;
                Singletone<AudioManager>.Instance.PlaySound(AudioType.FullMap);
                break;
            case MapType.Unlan:
                newTile.MapPiece_Data.LandPiece = (int)MapType.Pitfull;
                break;
        }

        newTile.InitObj(LevelRoot);
        // The colour is read from the old object before the old entry is released below.
        newTile.MPobj.GetComponent<SpriteRenderer>().color = sceneBase.MPobj.GetComponent<SpriteRenderer>().color;
        // The old tile is released and removed before the new one is added under the same ID,
        // because Dictionary.Add would throw on the existing key.
        Singletone<LevelManager>.Instance.SBDic[newTile.MapPiece_Data.ID].Rlease();
        Singletone<LevelManager>.Instance.SBDic.Remove(newTile.MapPiece_Data.ID);
        sceneBase = null;
        Singletone<LevelManager>.Instance.SBDic.Add(newTile.MapPiece_Data.ID, newTile);
        InitSearchMap();
    }

    public void MoveFix(Transform Move, int X, int Y, int Z)
    {
        // Snaps instantly: the local position is grid coordinates times NormalCount, and SetParent
        // with worldPositionStays false keeps those same local values under LevelRoot.
        Move.localPosition = new Vector3(X * NormalCount, Y * NormalCount, Z);
        Move.SetParent(Singletone<LevelManager>.Instance.LevelRoot, false);
    }

    public void MoveFixAndAnimatior(Transform Move, int X, int Y, int Z, float speed = 1.2f, Action CompleteMoveAciton = null)
    {
        // Tweens the local position to grid cell (X, Y) scaled by NormalCount over speed seconds,
        // with Z used unscaled.
        Move.DOLocalMove(new Vector3(X * NormalCount, Y * NormalCount, Z), speed).OnComplete(() =>
        {
            // Each handler in the multicast delegate is invoked on its own inside try/catch, so
            // one throwing handler is logged to Console and the rest still run.
            if (CompleteMoveAciton != null)
                foreach (Action returndel in CompleteMoveAciton.GetInvocationList())
                    try
                    {
                        returndel();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

            CompleteMoveAciton = null;
        });
    }

    public void MoveFixForPathAndAnimatior(Transform Move, Vector3[] m_Path, float speed = 1.2f, Action<int> WayPiontChangeAction = null,
        Action CompleteMoveAciton = null)
    {
        // The caller's array is scaled in place: waypoint (3, 2, z) becomes (7.5, 5, z), and the
        // caller sees the scaled values afterwards.
        for (var i = 0; i < m_Path.Length; i++)
        {
            m_Path[i].x = m_Path[i].x * NormalCount;
            m_Path[i].y = m_Path[i].y * NormalCount;
        }

        // The waypoint callback receives the index of the waypoint reached; the complete callback
        // runs once after the last one, unlike MoveFixAndAnimatior, without a per-handler
        // try/catch.
        Move.DOLocalPath(m_Path, speed).OnWaypointChange(p =>
        {
            if (WayPiontChangeAction != null)
                WayPiontChangeAction(p);
        }).OnComplete(() =>
        {
            if (CompleteMoveAciton != null)
                CompleteMoveAciton();
            CompleteMoveAciton = null;
            WayPiontChangeAction = null;
        });
    }

    public void Update()
    {
        // Player input and movement run only while a player exists and the level is Progressing,
        // so PlayEnd halts movement without destroying anything.
        if (m_playerBase != null && m_PlayState == PlayState.Progressing) m_playerBase.PlayerMove();

        //调试使用
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.K)) Win();
#endif
    }

    public void PlayEnd()
    {
        // Only changes the state; the level's objects remain until LevelEnd.
        m_PlayState = PlayState.End;
    }

    /// <summary>
    /// Tears down everything one start built. It dereferences m_playerBase and
    /// m_Map_SpriteRenderer, so it needs a started level and cannot run twice in a row, because the
    /// player reference is set to null below.
    /// </summary>
    public void LevelEnd()
    {
        // The camera's current position is stored first, while the level is still in place.
        Singletone<CameraManager>.Instance.GetCameraTempPosition();
        finMaps.Clear();
        m_Map_SpriteRenderer.sprite = null;
        // Every tile's scene object is destroyed before SBDic is cleared, so the next start can
        // add the same IDs again.
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
            UnityEngine.Object.Destroy(item.Value.MPobj.gameObject);
        SBDic.Clear();
        for (var i = 0; i < boxBaseList.Count; i++)
        {
            UnityEngine.Object.Destroy(boxBaseList[i].Box);
            boxBaseList[i] = null;
        }

        boxBaseList.Clear();
        UnityEngine.Object.Destroy(m_playerBase.Player);
        m_playerBase = null;


        // Levels without a boss leave m_enemyBase null, so it is destroyed only when present.
        if (m_enemyBase != null)
        {
            UnityEngine.Object.Destroy(m_enemyBase.EnemyObj);
            m_enemyBase = null;
        }
    }

    /// <summary>
    ///     执行敌人AI
    /// </summary>
    public void ExcuteEnemyAI(bool isHaveBox = false, MoveBox moveBox = null)
    {
        // The enemy acts only if the level has one and it is not in EnemyDeath. With isHaveBox
        // true it gets moveBox, which defaults to null; otherwise it takes its no-box action.
        if (EnemyBase != null)
            if (EnemyBase.M_EnemyState != EnemyState.EnemyDeath)
            {
                if (isHaveBox == true)
                    EnemyBase.ExcuteAcition(moveBox);
                else
                    EnemyBase.NoBoxAction();
            }
    }

    private void Win()
    {
        // Runs only while Progressing, so a second call after PlayEnd does nothing.
        if (m_PlayState == PlayState.Progressing)
        {
            // A special stage is torn down, marked Pass, saved and then started again at once
            // through StartGameForUI with CureentStage's StageID as it stands after
            // UpdateStageForGame.
            if (Singletone<StageManager>.Instance.CureentStage.IsSpecial)
            {
                PlayEnd();
                LevelEnd();
                Singletone<UIManager>.Instance.CloseWindow();
                Singletone<StageManager>.Instance.CureentStage.ChageStageState(StageStateType.Pass);
                Singletone<StageManager>.Instance.UpdateStageForGame();
                Singletone<SaveWrite>.Instance.AutoSave();
                StartGameForUI(Singletone<StageManager>.Instance.CureentStage.StageID);
            }
            else
            {
                // A normal stage only stops play and opens the end page; its objects stay in place
                // until LevelEnd runs.
                Singletone<LevelManager>.Instance.PlayEnd();
                Singletone<UIManager>.Instance.AddPage<PlayEndPageView, NoAnimationPageControl>(true);
            }
        }
    }

    /// <summary>
    ///     敌人AI是否胜利
    /// </summary>
    public bool EnemyIsWin(SceneBase sceneBase)
    {
        // True only when an enemy exists, is not dead, and the given tile is the tile it currently
        // stands on; in that case EnemyWin is triggered at its current coordinates as a side
        // effect.
        if (Singletone<LevelManager>.Instance.EnemyBase != null
            && sceneBase == Singletone<LevelManager>.Instance.EnemyBase.m_CurrentMP &&
            Singletone<LevelManager>.Instance.EnemyBase.M_EnemyState !=
            EnemyState.EnemyDeath)
        {
            EnemyBase.EnemyWin(EnemyBase.Current_X, EnemyBase.Current_Y);
            return true;
        }

        return false;
    }

    public void InitGameGuideInfor()
    {
        // Slots 1 to 15 of the stage data are checked in order, and a slot is added only when its
        // text ID is above 0. The list is packed: with slots 1 and 3 filled it holds two pages,
        // and slot 3 sits at index 1. Each image loads from the object bundle under the Guide
        // folder plus "/" plus the slot's image name.
        GameGuideList.Clear();
        var guide1 = new GameGuide();
        if(Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID1>0)
        {
            guide1.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle1;
            guide1.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID1;
            guide1.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName1);
            GameGuideList.Add(guide1);
        }

        var guide2 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID2 > 0)
        {
            guide2.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle2;
            guide2.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID2;
            guide2.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName2);
            GameGuideList.Add(guide2);
        }

        var guide3 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID3 > 0)
        {
            guide3.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle3;
            guide3.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID3;
            guide3.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName3);

            GameGuideList.Add(guide3);
        }
        var guide4 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID4 > 0)
        {
            guide4.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle4;
            guide4.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID4;
            guide4.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName4);
            GameGuideList.Add(guide4);
        }

        var guide5 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID5 > 0)
        {
            guide5.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle5;
            guide5.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID5;
            guide5.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName5);

            GameGuideList.Add(guide5);
        }
        var guide6 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID6 > 0)
        {
            guide6.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle6;
            guide6.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID6;
            guide6.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName6);
            GameGuideList.Add(guide6);
        }

        var guide7 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID7 > 0)
        {
            guide7.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle7;
            guide7.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID7;
            guide7.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName7);

            GameGuideList.Add(guide7);
        }
        var guide8 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID8 > 0)
        {
            guide8.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle8;
            guide8.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID8;
            guide8.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName8);
            GameGuideList.Add(guide8);
        }
        var guide9 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID9 > 0)
        {
            guide9.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle9;
            guide9.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID9;
            guide9.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName9);

            GameGuideList.Add(guide9);
        }

        var guide10 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID10 > 0)
        {
            guide10.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle10;
            guide10.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID10;
            guide10.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName10);
            GameGuideList.Add(guide10);
        }

        var guide11 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID11 > 0)
        {
            guide11.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle11;
            guide11.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID11;
            guide11.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName11);

            GameGuideList.Add(guide11);
        }
        var guide12 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID12 > 0)
        {
            guide12.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle12;
            guide12.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID12;
            guide12.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName12);
            GameGuideList.Add(guide12);
        }

        var guide13 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID13 > 0)
        {
            guide13.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle13;
            guide13.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID13;
            guide13.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName13);

            GameGuideList.Add(guide13);
        }
        var guide14 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID14 > 0)
        {
            guide14.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle14;
            guide14.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID14;
            guide14.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName14);
            GameGuideList.Add(guide14);
        }

        var guide15 = new GameGuide();
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID15 > 0)
        {
            guide15.TitleID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideImageTitle15;
            guide15.TextID = Singletone<StageManager>.Instance.CureentStage.stage_Data.GuideTextID15;
            guide15.GuideImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(
                ResourcePath.ObjectBundleName, ResourcePath.Guide + "/" + Singletone<StageManager>
                    .Instance.CureentStage.stage_Data.GuideImageName15);
            GameGuideList.Add(guide15);
        }
    }

    public void AddReplay()
    {
        // Counts every replay. The prompt opens once, on the first call where the count reaches
        // OpenSkipStageCount while IsOpenSkipMessage is still true. With a threshold of 3, the
        // third replay shows it, and the flag is cleared so later replays stay silent. A threshold
        // of 0 turns the prompt off.
        RePlayCount++;
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.OpenSkipStageCount != 0
            &&
            RePlayCount >= Singletone<StageManager>.Instance.CureentStage.stage_Data.OpenSkipStageCount
            && Singletone<StageManager>.Instance.CureentStage.IsOpenSkipMessage)
        {
            Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Single, 0, 19007);
            Singletone<StageManager>.Instance.CureentStage.IsOpenSkipMessage = false;
        }
    }
}
