/*
 * Loads the game's data tables. AllDataLoad hands each table type to DataToObject<T>.InitData.
 * DataLoadforTxt reads every .txt file under StreamingAssets/txtDataBase and decrypts each line.
 * It treats the first line as column headers and turns each following line into a row dictionary
 * keyed by header. Rows are stored in DataBase_TxtDic under the file name without its extension,
 * and the data classes turn one row into fields through InitData.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataLoad : Singletone<DataLoad>
{
    /// <summary>
    /// Keys are the file name before its first dot. Dictionary.Add throws if a table name is loaded
    /// twice, for example when DataLoadforTxt runs a second time.
    /// </summary>
    public Dictionary<string, DataBase_Txt> DataBase_TxtDic = new Dictionary<string, DataBase_Txt>();

    /// <summary>
    /// 加载所有的Txt  存进Dic
    /// </summary>
    public void AllDataLoad()
    {
        DataToObject<Talk_Data>.InitData();
        DataToObject<MapPiece_Data>.InitData();
        DataToObject<LevelConfig_Data>.InitData();
        DataToObject<Stage_Data>.InitData();
        DataToObject<CGAnimation_Data>.InitData();
        DataToObject<EnemyAttribute_Data>.InitData();
        DataToObject<EnemyAI_Data>.InitData();
        DataToObject<RoleAnimation_Data>.InitData();
        DataToObject<Tutorial_Data>.InitData();

    }



    /// <summary>
    /// 加载txt数据库   测试用方法 
    /// </summary>
    public void DataLoadforTxt()
    {
        string path = Application.streamingAssetsPath + "/txtDataBase/";
        DirectoryInfo folder = new DirectoryInfo(path);
        // Searches subfolders too, then keeps only names ending in ".txt".
        FileInfo[] files = folder.GetFiles("*", System.IO.SearchOption.AllDirectories);
        for (int i = 0; i < files.Length; i++)
        {
            if (files[i].Name.EndsWith(".txt"))
            {
                LoadTxtFile(files[i].Name);
            }
        }
    }
    private void LoadTxtFile(string fileName)
    {
        // The two localization files are left out of the table dictionary.
        if (fileName == "local_En.txt" || fileName == "local_Cn.txt") return;
        string filePath = Application.streamingAssetsPath + "/txtDataBase/" + fileName;
        
        if (File.Exists(filePath))
        {
            DataBase_Txt dataBase_Txt = new DataBase_Txt();
            // "Stage_Data.txt" becomes the key "Stage_Data".
            string dataName = fileName.Split('.')[0];
            string[] texts = File.ReadAllLines(filePath);

            //---解密
            for (int i = 0; i < texts.Length; i++)
            {
                // Every line, header included, is decrypted before any splitting, because the file
                // holds encrypted lines.
                texts[i] = SaveWrite.Decrypt(texts[i]);
            }
            // Columns are split on spaces and tabs with empty tokens removed, so a cell value that
            // contains a space splits into two cells.
            string[] headers = texts[0].Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < texts.Length; i++)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                string[] cells = texts[i].Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

                // Each token j is matched to header j. A row with more tokens than headers throws
                // IndexOutOfRangeException. A row with fewer tokens leaves its last columns out of
                // the dictionary, and InitData's lookups of them throw KeyNotFoundException.
                for (int j = 0; j < cells.Length; j++)
                {
                    //解决最后一个空数据被云掉的问题
                    if (!string.IsNullOrEmpty(cells[j].Trim()))
                    {
                        // A repeated header name makes Add throw on the first row.
                        dic.Add(headers[j], cells[j]);
                    }
                    else
                    {
                       
                        dic.Add(headers[j], " ");
                    }
                }
                dataBase_Txt.tbl_data.Add(dic);
            }
            DataBase_TxtDic.Add(dataName, dataBase_Txt);
        }
        else
        {
            Debug.LogError("data!!Error" + filePath);
        }
    }
}


/// <summary>
/// Rows appear in file order, without the header line.
/// </summary>
public class DataBase_Txt
{
    public List<Dictionary<string, string>> tbl_data = new List<Dictionary<string, string>>();
}

/// <summary>
/// Base class for one typed table row. InitData fills the fields from a header-keyed row, and this
/// base version does nothing.
/// </summary>
public class DataBase
{
    public int ID;
    public virtual void InitData(Dictionary<string, string> data)
    {
    }
}



public class Talk_Data : DataBase
{
    public int TalkEventID;
    public int Name;
    public int Content;
    public int IsOpenImage;

    public int LeftRoleID;
    public int LeftAnimationID;
    public int RightRoleID;
    public int RightAnimationID;
    public int MiddleRoleID;
    public int MiddleAnimationID;

    public string CGID;
    public string CGAnimatinID;
    public string Sound;
    public int IsLoop;

    /// <summary>
    /// Every listed column must exist. Convert.ToInt32 throws FormatException on non-numeric text,
    /// including the " " placeholder that LoadTxtFile stores.
    /// </summary>
    public override void InitData(Dictionary<string, string> data)
    {
        ID = System.Convert.ToInt32(data["ID"]);
        TalkEventID = System.Convert.ToInt32(data["TalkEventID"]);
        Name = System.Convert.ToInt32(data["Name"]);
        Content = System.Convert.ToInt32(data["Content"]);
        IsOpenImage = System.Convert.ToInt32(data["IsOpenImage"]);

        LeftRoleID = System.Convert.ToInt32(data["LeftRoleID"]);
        LeftAnimationID = System.Convert.ToInt32(data["LeftAnimationID"]);
        RightRoleID = System.Convert.ToInt32(data["RightRoleID"]);
        RightAnimationID = System.Convert.ToInt32(data["RightAnimationID"]);
        MiddleRoleID = System.Convert.ToInt32(data["MiddleRoleID"]);
        MiddleAnimationID = System.Convert.ToInt32(data["MiddleAnimationID"]);

        // These columns stay raw strings, so the " " placeholder stays a single space here rather
        // than becoming null or empty.
        CGID = data["CGID"];
        CGAnimatinID = data["CGAnimatinID"];
        Sound = data["Sound"];
        IsLoop = System.Convert.ToInt32(data["IsLoop"]);

    }
}


public class MapPiece_Data : DataBase
{


    public int LevelID;
    public int LandPiece;
    public int PositionX;
    public int PositionY;
    /// <summary>
    /// Lookups are by header name, so the order of columns in the file does not matter.
    /// </summary>
    public override void InitData(Dictionary<string, string> data)
    {
        ID = System.Convert.ToInt32(data["ID"]);
        LevelID = System.Convert.ToInt32(data["LevelID"]);
        LandPiece = System.Convert.ToInt32(data["LandPiece"]);
        PositionX = System.Convert.ToInt32(data["PositionX"]);
        PositionY = System.Convert.ToInt32(data["PositionY"]);
    }
}

public class LevelConfig_Data : DataBase
{


    public int LevelID;
    public int Player;
    public int Box;
    public int Boss;
    public int Finish;
    public int IsGold;
    public int PositionX;
    public int PositionY;
    /// <summary>
    /// Finish is read before Boss, unlike the field order, which has no effect because each value
    /// is looked up by name.
    /// </summary>
    public override void InitData(Dictionary<string, string> data)
    {
        ID = System.Convert.ToInt32(data["ID"]);
        LevelID = System.Convert.ToInt32(data["LevelID"]);
        Player = System.Convert.ToInt32(data["Player"]);
        Box = System.Convert.ToInt32(data["Box"]);
        Finish = System.Convert.ToInt32(data["Finish"]);
        Boss = System.Convert.ToInt32(data["Boss"]);
        IsGold = System.Convert.ToInt32(data["IsGold"]);
        PositionX = System.Convert.ToInt32(data["PositionX"]);
        PositionY = System.Convert.ToInt32(data["PositionY"]);
    }
}
