/*
 * Loads JSON save files from the SaveData folder under Unity's persistent data path into
 * SaveObjectDic, keyed by the SaveID stored inside each file rather than by the file name. It also
 * keeps the save being played as CurrentSaveObject. Starting a new game or choosing a slot sets
 * that current save before opening the loading screen, whose first callback reinitialises the game
 * from it and whose second shows stage selection. Slot 0 is the autosave, which DeleteData refuses
 * to remove.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;
public class SaveLoad : Singletone<SaveLoad>
{
    private SaveObject m_SaveObject;

    public Dictionary<int, SaveObject> SaveObjectDic = new Dictionary<int, SaveObject>();

    public SaveObject CurrentSaveObject
    {
        get
        {
            return m_SaveObject;
        }
    }

    public void Init()
    {
        // Until a game is started or loaded, a blank save stands as the current one.
        m_SaveObject = new SaveObject();
        m_SaveObject.Init();
    }

    /// <summary>
    /// 得到所有存档
    /// </summary>
    public void GetAllSaveFile()
    {
        string SaveDataPath = Application.persistentDataPath + "/SaveData";
        DirectoryInfo TheFolder = new DirectoryInfo(SaveDataPath);
        foreach (FileInfo NextFile in TheFolder.GetFiles("*", SearchOption.AllDirectories))
        {
            string NextFilePath = SaveDataPath + "/" + NextFile.Name;
            // The extension comparison is case-sensitive, so a file ending in .SAV is skipped.
            if (Path.GetExtension(NextFilePath) == ".sav")
            {
                LoadTxtFile(NextFilePath);
            }
        }
    }

    /// <summary>
    /// 读取txt文件
    /// </summary>
    /// <param name="fileNamePath">读取文本文件路径</param>
    private void LoadTxtFile(string fileNamePath)
    {
        FileInfo fileInfo = new FileInfo(fileNamePath);
        //打开文件
        FileStream fs = fileInfo.OpenRead();
        byte[] data = new byte[fileInfo.Length];
        //设置位置为文件首位
        fs.Seek(0, SeekOrigin.Begin);
        //读取实际长度的内容
        fs.Read(data, 0, (int)fileInfo.Length);
        //关闭写入器
        fs.Close();
        // The whole file is one JSON object mapped straight to SaveObject; malformed JSON throws
        // from JsonMapper, which ends the folder scan.
        SaveObject saveData = JsonMapper.ToObject<SaveObject>(Encoding.Default.GetString(data));
        // Keyed by the SaveID inside the JSON, so when two files carry the same ID only the one
        // read later remains.
        if (SaveObjectDic.ContainsKey(saveData.SaveID))
        {
            SaveObjectDic[saveData.SaveID] = saveData;
        }
        else
        {
            SaveObjectDic.Add(saveData.SaveID, saveData);
        }
    }

    /// <summary>
    /// 开始新游戏
    /// </summary>
    public void EnterNewGameHandleSave()
    {
        //生成新存档
        SaveObject save = new SaveObject();
        // Init gives the new save SaveID 1 and zeroed counters; SaveWrite.Save overwrites SaveID
        // with whichever slot it writes.
        save.Init();
        // Set before the loading callbacks run, because AutoSave reads and updates
        // CurrentSaveObject.
        m_SaveObject = save;
        //加载新存档的进度
        Singletone<LoadingManager>.Instance.OpenLoading(delegate
        {
            GameMain.Instance.LoadSaveAfterInit();
        }, delegate
        {
            //进入关卡页面
            Singletone<UIManager>.Instance.GoPage<StageSelectPageView, PageControlBase>(UILayer.GameLevel);
            //新游戏自动保存一次
            if (!(Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save0.sav")))
            {
                // Runs only when Save0.sav is absent, so starting a new game leaves an existing
                // autosave file untouched.
                Singletone<SaveWrite>.Instance.AutoSave();
            }
        });
    }

    /// <summary>
    /// 游戏进度加载
    /// </summary>
    public void LoadGameProgress()
    {
        // Only Save0.sav and Save1.sav are checked; if neither exists, other slot files are not
        // scanned.
        if (Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save1.sav") || Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save0.sav"))
        {
            //加载存档文件
            GetAllSaveFile();
        }
    }

    /// <summary>
    /// 删除存档
    /// </summary>
    /// <param name="SaveID"></param>
    public void DeleteData(int SaveID, System.Action DeletCompeletCall = null)
    {
        //自动存档不能被删除
        if (SaveID == 0)
        {
            Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Single, 0, 20001);
            return;
        }
        if (SaveObjectDic.ContainsKey(SaveID))
        {
            // Removal happens in the callback handed to the two-button message, not at this point.
            Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Double, 0, 19005, delegate
            {
                // The entry leaves SaveObjectDic even if the file is already gone, but
                // DeletCompeletCall runs only when a file existed and was deleted.
                SaveObjectDic.Remove(SaveID);
                string SavePath = Application.persistentDataPath + "/SaveData/Save" + SaveID + ".sav";
                if (File.Exists(SavePath))
                {
                    Log.D("此文件已经存在，就地删除！");
                    new FileInfo(SavePath).Delete();
                    if (DeletCompeletCall != null)
                    {
                        DeletCompeletCall();
                    }
                }
            });
        }
        else
        {
            Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Single, 0, 20000);
        }
    }

    /// <summary>
    /// 是否存在存档
    /// </summary>
    /// <param name="file"></param>
    public bool IsHaveData(string file)
    {
        // The path is relative to the persistent data path, so callers pass a value such as
        // SaveData/Save0.sav.
        return new FileInfo(Application.persistentDataPath + "/" + file).Exists;
    }
    /// <summary>
    /// 存档load
    /// </summary>
    public void UISelectLoad(int SaveID)
    {
        // An unknown SaveID does nothing and shows no message.
        if (SaveObjectDic.ContainsKey(SaveID))
        {
            // Round-trips through JSON to build a separate copy, so play after loading changes
            // CurrentSaveObject but not the cached entry for that slot.
            m_SaveObject = JsonMapper.ToObject<SaveObject>(JsonMapper.ToJson(SaveObjectDic[SaveID]));
            // A level still in play is ended before the page closes and the loading screen
            // reinitialises from the chosen save.
            if (Singletone<LevelManager>.Instance.m_PlayState == PlayState.Progressing)
            {
                Singletone<LevelManager>.Instance.PlayEnd();
                Singletone<LevelManager>.Instance.LevelEnd();
            }
            Singletone<UIManager>.Instance.ClosePage(() =>
            {
                Singletone<LoadingManager>.Instance.OpenLoading(delegate
                {
                    GameMain.Instance.LoadSaveAfterInit();
                }, delegate
                {
                    Singletone<UIManager>.Instance.GoPage<StageSelectPageView, PageControlBase>(UILayer.GameLevel);
                });
            });
        }
    }
}
/// <summary>
/// 存档数据
/// </summary>
public class SaveObject
{
    /// <summary>
    /// 记录数据ID
    /// </summary>
    public int SaveID;
    /// <summary>
    /// 保存的时间
    /// </summary>
    public DateTime SaveDate;

    /// <summary>
    /// Total play time in seconds from TimeManager; GameTime holds the matching display string, and
    /// both are refreshed on every save.
    /// </summary>
    public int AllSecond;

    public string GameTime;

    /// <summary>
    /// 已通过了的关卡ID
    /// </summary>
    public int PassStageID;
    public int PassCount;
    public int RePlayCount;

    public void Init()
    {
        SaveID = 1;
        PassStageID = 0;
        PassCount = 0;
        RePlayCount = 0;
        AllSecond = 0;
        SaveDate = DateTime.Now;
    }

    public List<int> UnlockCG = new List<int>();
    public List<int> PassHideIDList = new List<int>();
    public List<int> GoldList = new List<int>();
    public List<int> UnlandList = new List<int>();
    public List<int> PitfallList = new List<int>();
    public List<CGInfor> cGInforList = new List<CGInfor>();
    //关卡
    public List<SaveStage> SaveStageInforList = new List<SaveStage>();
    public List<Save_Tutorial> tutorials = new List<Save_Tutorial>();
}
public class CGInfor
{
    /// <summary>
    /// SaveWrite keeps one entry per talk event ID and overwrites CGStep with that show's state
    /// cast to int.
    /// </summary>
    public int talkevent;
    public int CGStep;
    public int talkcomplete;
}


/// <summary>
/// 关卡数据Save
/// </summary>
public class SaveStage
{
    public int StageID;//ID
    public int StageState;//状态
    public int StageAttribute;//属性
    public int IsOpenSkipMessage; //是否开启可跳过关卡
}

/// <summary>
/// 教程数据
/// </summary>
public class Save_Tutorial
{
    public int ID;
    public int TutorialPhase;
    public int Tutorial_Step_ID;
    public int tutorialType;
    public int Tutorial_X;       //教程箭头X
    public int Tutorial_Y;       //教程箭头Y
}
