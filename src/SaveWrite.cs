/*
 * Writes the current save to SaveData/Save{ID}.sav under the persistent data path, where ID 0 is
 * the autosave and other IDs are slots chosen in the UI. Save first updates CurrentSaveObject in
 * place from StageManager, CGShowManager, LevelManager, TimeManager and TutorialManager. It then
 * serialises the object with LitJson as one line of text. Encrypt and Decrypt turn a string into
 * DES-encrypted Base64 and back.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class SaveWrite : Singletone<SaveWrite>
{
    /// <summary>
    /// 自动保存
    /// </summary>
    public void AutoSave()
    {
        Save(0);
    }
    ///保存进度 在存档
    public void UIChoiceSave(int SaveUIID)
    {
        Save(SaveUIID);
        // Back is called only after the file is written; if Save throws, the UI stays on the
        // current page.
        Singletone<UIManager>.Instance.Back();
    }

    /// <summary>
    /// 保存
    /// </summary>
    private void Save(int SaveID)
    {
        string saveDataPath = Application.persistentDataPath + "/SaveData";

        // Creates the SaveData folder on the first save; later saves only print a console line.
        if (Directory.Exists(saveDataPath))
        {
            System.Console.WriteLine("此文件夹已经存在，无需创建！");
        }
        else
        {
            Directory.CreateDirectory(saveDataPath);
            System.Console.WriteLine("{0} 创建成功!", saveDataPath);
        }

        FileInfo myFile = new FileInfo(saveDataPath + "/Save" + SaveID + ".sav");
        // Modifies the current SaveObject itself, so afterwards the in-memory save carries this
        // slot's ID and progress.
        SaveObject saveObject =Singletone<SaveLoad>.Instance.CurrentSaveObject;
        saveObject.SaveID = SaveID;//记录数据ID
        // PassStageID never decreases here: a passed current stage above it is taken as is, while
        // an unpassed one above it sets it to one below that stage, with a floor of 1. For
        // example, PassStageID 3 with stage 5 passed gives 5, and unpassed gives 4; PassStageID 0
        // with stage 1 unpassed gives 1.
        if (saveObject.PassStageID < Singletone<StageManager>.Instance.CureentStage.StageID && Singletone<StageManager>.Instance.CureentStage.StageStateType == StageStateType.Pass)
        {
            saveObject.PassStageID = Singletone<StageManager>.Instance.CureentStage.StageID;
        }
        //普通难度进入困难难度重玩通关时候处理
        else
         if (saveObject.PassStageID < Singletone<StageManager>.Instance.CureentStage.StageID)
            {
            saveObject.PassStageID = Singletone<StageManager>.Instance.CureentStage.StageID - 1 <= 0 ? 1 : Singletone<StageManager>.Instance.CureentStage.StageID - 1;
            }
            // The stage list is rebuilt from scratch on each save by indexing Stage_DataDic with 1
            // through Count, so 30 stages yield StageIDs 1 to 30.
            saveObject.SaveStageInforList.Clear();
        //save关卡
        for (int i = 0; i < Singletone<StageManager>.Instance.Stage_DataDic.Count; i++)
        {
            SaveStage SaveStage = new SaveStage();
            SaveStage.StageID = i + 1;
            SaveStage.StageAttribute = (int)Singletone<StageManager>.Instance.Stage_DataDic[i + 1].StageAttribute;
            SaveStage.StageState = (int)Singletone<StageManager>.Instance.Stage_DataDic[i + 1].StageStateType;
            saveObject.SaveStageInforList.Add(SaveStage);
            SaveStage.IsOpenSkipMessage = Singletone<StageManager>.Instance.Stage_DataDic[i + 1].IsOpenSkipMessage ? 0 : 1;   
        }
        // Only stages with HideLevel 1 and SpecialLevel 0 are recorded, and each only once.
        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.HideLevel == 1 && Singletone<StageManager>.Instance.CureentStage.stage_Data.SpecialLevel == 0 && !saveObject.PassHideIDList.Contains(Singletone<StageManager>.Instance.CureentStage.StageID))
        {
            saveObject.PassHideIDList.Add(Singletone<StageManager>.Instance.CureentStage.StageID);
        }

        //CG情况
        for (int i = 0; i < Singletone<CGShowManager>.Instance.cGShows.Count; i++)
        {
            // Updates the entry for each CG show's talk event or adds a new one; entries for talk
            // events no longer in cGShows are kept.
            var cgInfor = saveObject.cGInforList.Find(p => p.talkevent == Singletone<CGShowManager>.Instance.cGShows[i].talkEventID);
            if (cgInfor == null)
            {
                cgInfor = new CGInfor();
                cgInfor.talkevent = Singletone<CGShowManager>.Instance.cGShows[i].talkEventID;
                saveObject.cGInforList.Add(cgInfor);
            }
            cgInfor.CGStep = (int)Singletone<CGShowManager>.Instance.cGShows[i].m_cGState;
        }

        saveObject.PassCount = Singletone<LevelManager>.Instance.PassCount;
        saveObject.AllSecond = Singletone<TimeManager>.Instance.GetAllSecond();
        saveObject.GameTime = Singletone<TimeManager>.Instance.GetUIGameTime();

        Singletone<TutorialManager>.Instance.SaveTutorial(saveObject);

        // Gold values accumulate as a set across saves: a value already present is skipped, and
        // none are removed.
        for (int i = 0; i < Singletone<LevelManager>.Instance.GoldCount.Count; i++)
        {
            int goldID = Singletone<LevelManager>.Instance.GoldCount[i];

            if (saveObject.GoldList.Contains(goldID)==false)
            {
                saveObject.GoldList.Add(goldID);
            }
           
        }

        saveObject.SaveDate = DateTime.Now;
        // CreateText replaces any existing file for this slot and writes UTF-8 text.
        StreamWriter sw = myFile.CreateText();

        // 创建文本文件
        string json = JsonMapper.ToJson(saveObject);
        sw.WriteLine(json);
        sw.Close();
        sw.Dispose();
    }
    // 加密方法
    static string Encrypt(string str)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] key = Encoding.Unicode.GetBytes("KEY1");
        byte[] data = Encoding.Unicode.GetBytes(str);
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(key, key), CryptoStreamMode.Write);
        cStream.Write(data, 0, data.Length);
        cStream.FlushFinalBlock();
        return Convert.ToBase64String(mStream.ToArray());
    }

    // 解密方法
    public static string Decrypt(string str)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] key = Encoding.Unicode.GetBytes("KEY1");
        byte[] data = Convert.FromBase64String(str);
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(key, key), CryptoStreamMode.Write);
        cStream.Write(data, 0, data.Length);
        cStream.FlushFinalBlock();
        return Encoding.Unicode.GetString(mStream.ToArray());
    }
}
