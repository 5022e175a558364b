/*
 * Defines the typed records for the stage, enemy attribute, enemy AI, cutscene animation, role
 * animation and tutorial tables. Each is a DataBase subclass whose InitData override fills it from
 * one table row, given as a dictionary from column name to text. DataToObject<T> creates one
 * instance per row and calls InitData on it, so every column named here must exist in the row or
 * the lookup throws KeyNotFoundException. Integer cells go through Convert.ToInt32, which throws
 * FormatException on empty or non-numeric text and OverflowException outside the int range. String
 * cells are stored as they are, so an empty cell stays an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
/// <summary>
/// 关卡数据
/// </summary>
public class Stage_Data : DataBase
{
    /// <summary>
    /// 剧情触发ID
    /// </summary>
    public int TalkEventID;

    /// <summary>
    /// A second talk event ID, read from its own TalkEventID2 column independently of TalkEventID.
    /// </summary>
    public int TalkEventID2;
    /// <summary>
    /// 隐藏关卡难度
    /// </summary>
    public int HideLevel;
    /// <summary>
    /// 隐藏关卡特殊难度
    /// </summary>
    public int SpecialLevel;
    /// <summary>
    /// 关卡类型
    /// </summary>
    public int MapType;
    /// <summary>
    /// 关卡位置
    /// </summary>
    public float MapPositionX;

    public float MapPositionY;
    /// <summary>
    /// 关卡步数本
    /// </summary>
    public int StageStepCount;

    /// <summary>
    /// Achievement names are kept as raw strings; InitData does no trimming or checking, so an
    /// empty cell gives an empty name.
    /// </summary>
    public string GetFragmentAchivementName;

    public string PassAchivementName;

    public string KillMonsterAchivementName;

    /// <summary>
    /// 开启关卡评价信息次数
    /// </summary>
    public int OpenStageGuideCount;
    /// <summary>
    /// 开启关卡评价提示次数
    /// </summary>
    public int OpenSkipStageCount;

    /// <summary>
    /// 关卡技巧文本ID
    /// </summary>
    public int TechniqueTextID;
    /// <summary>
    /// 教程图片标题ID
    /// </summary>
    public int GuideImageTitle1;
    /// <summary>
    /// 教程图片的名字
    /// </summary>
    public string GuideImageName1;
    /// <summary>
    /// 教程文本ID
    /// </summary>
    public int GuideTextID1;
    /// <summary>
    /// Guide slots 2 to 15 repeat slot 1's triple of image title ID, image name and text ID, each
    /// read from the column with the same name and slot number.
    /// </summary>
    public int GuideImageTitle2;
    public string GuideImageName2;
    public int GuideTextID2;
    public int GuideImageTitle3;
    public string GuideImageName3;
    public int GuideTextID3;
    public int GuideImageTitle4;
    public string GuideImageName4;
    public int GuideTextID4;
    public int GuideImageTitle5;
    public string GuideImageName5;
    public int GuideTextID5;
    public int GuideImageTitle6;
    public string GuideImageName6;
    public int GuideTextID6;
    public int GuideImageTitle7;
    public string GuideImageName7;
    public int GuideTextID7;
    public int GuideImageTitle8;
    public string GuideImageName8;
    public int GuideTextID8;
    public int GuideImageTitle9;
    public string GuideImageName9;
    public int GuideTextID9;
    public int GuideImageTitle10;
    public string GuideImageName10;
    public int GuideTextID10;
    public int GuideImageTitle11;
    public string GuideImageName11;
    public int GuideTextID11;
    public int GuideImageTitle12;
    public string GuideImageName12;
    public int GuideTextID12;
    public int GuideImageTitle13;
    public string GuideImageName13;
    public int GuideTextID13;
    public int GuideImageTitle14;
    public string GuideImageName14;
    public int GuideTextID14;
    public int GuideImageTitle15;
    public string GuideImageName15;
    public int GuideTextID15;

    /// <summary>
    /// Fills every field from the row; ID is assigned here directly from the ID column rather than
    /// through DataBase.InitData.
    /// </summary>
    public override void InitData(Dictionary<string, string> data)
    {
        ID = Convert.ToInt32(data["ID"]);

        TalkEventID = Convert.ToInt32(data["TalkEventID"]);
        TalkEventID2 = Convert.ToInt32(data["TalkEventID2"]);

        // SaveWrite.Save adds the current stage to PassHideIDList only when HideLevel is 1 and
        // SpecialLevel is 0, so stages with other value pairs are not recorded there by that
        // method.
        HideLevel = Convert.ToInt32(data["HideLevel"]);
        SpecialLevel = Convert.ToInt32(data["SpecialLevel"]);

        MapType = Convert.ToInt32(data["MapType"]);
        // Parsed with the invariant culture so a cell such as 12.5 reads as 12.5 on every device;
        // a culture whose decimal separator is a comma could otherwise read the dot as a group
        // separator and give 125.
        MapPositionX = float.Parse(data["MapPositionX"], CultureInfo.InvariantCulture);
        MapPositionY = float.Parse(data["MapPositionY"], CultureInfo.InvariantCulture);

        StageStepCount = Convert.ToInt32(data["StageStepCount"]);
        GetFragmentAchivementName = data["GetFragmentAchivementName"];
        PassAchivementName = data["PassAchivementName"];
        KillMonsterAchivementName = data["KillMonsterAchivementName"];

        OpenStageGuideCount = Convert.ToInt32(data["OpenStageGuideCount"]);
        OpenSkipStageCount = Convert.ToInt32(data["OpenSkipStageCount"]);

        TechniqueTextID = Convert.ToInt32(data["TechniqueTextID"]);

        // Each guide slot needs all three of its columns even when the slot is unused, and an
        // unused integer cell must still hold a number such as 0, because an empty cell makes
        // Convert.ToInt32 throw.
        GuideImageTitle1 = Convert.ToInt32(data["GuideImageTitle1"]);
        GuideImageName1 = data["GuideImageName1"];
        GuideTextID1 = Convert.ToInt32(data["GuideTextID1"]);

        GuideImageTitle2 = Convert.ToInt32(data["GuideImageTitle2"]);
        GuideTextID2 = Convert.ToInt32(data["GuideTextID2"]);
        GuideImageName2 = data["GuideImageName2"];

        GuideImageTitle3 = Convert.ToInt32(data["GuideImageTitle3"]);
        GuideImageName3 = data["GuideImageName3"];
        GuideTextID3 = Convert.ToInt32(data["GuideTextID3"]);

        GuideImageTitle3 = Convert.ToInt32(data["GuideImageTitle3"]);
        GuideImageName3 = data["GuideImageName3"];
        GuideTextID3 = Convert.ToInt32(data["GuideTextID3"]);

        GuideImageTitle4 = Convert.ToInt32(data["GuideImageTitle4"]);
        GuideImageName4 = data["GuideImageName4"];
        GuideTextID4 = Convert.ToInt32(data["GuideTextID4"]);

        GuideImageTitle5 = Convert.ToInt32(data["GuideImageTitle5"]);
        GuideImageName5 = data["GuideImageName5"];
        GuideTextID5 = Convert.ToInt32(data["GuideTextID5"]);

        GuideImageTitle6 = Convert.ToInt32(data["GuideImageTitle6"]);
        GuideImageName6 = data["GuideImageName6"];
        GuideTextID6 = Convert.ToInt32(data["GuideTextID6"]);

        GuideImageTitle7 = Convert.ToInt32(data["GuideImageTitle7"]);
        GuideImageName7 = data["GuideImageName7"];
        GuideTextID7 = Convert.ToInt32(data["GuideTextID7"]);

        GuideImageTitle8 = Convert.ToInt32(data["GuideImageTitle8"]);
        GuideImageName8 = data["GuideImageName8"];
        GuideTextID8 = Convert.ToInt32(data["GuideTextID8"]);

        GuideImageTitle9 = Convert.ToInt32(data["GuideImageTitle9"]);
        GuideImageName9 = data["GuideImageName9"];
        GuideTextID9 = Convert.ToInt32(data["GuideTextID9"]);

        GuideImageTitle10 = Convert.ToInt32(data["GuideImageTitle10"]);
        GuideImageName10 = data["GuideImageName10"];
        GuideTextID10 = Convert.ToInt32(data["GuideTextID10"]);

        GuideImageTitle11 = Convert.ToInt32(data["GuideImageTitle11"]);
        GuideImageName11 = data["GuideImageName11"];
        GuideTextID11 = Convert.ToInt32(data["GuideTextID11"]);

        GuideImageTitle12 = Convert.ToInt32(data["GuideImageTitle12"]);
        GuideImageName12 = data["GuideImageName12"];
        GuideTextID12 = Convert.ToInt32(data["GuideTextID12"]);

        GuideImageTitle13 = Convert.ToInt32(data["GuideImageTitle13"]);
        GuideImageName13 = data["GuideImageName13"];
        GuideTextID13 = Convert.ToInt32(data["GuideTextID13"]);

        GuideImageTitle14 = Convert.ToInt32(data["GuideImageTitle14"]);
        GuideImageName14 = data["GuideImageName14"];
        GuideTextID14 = Convert.ToInt32(data["GuideTextID14"]);

        // Slot 15 is the last guide slot; a row cannot supply a sixteenth without new fields and
        // reads here.
        GuideImageTitle15 = Convert.ToInt32(data["GuideImageTitle15"]);
        GuideImageName15 = data["GuideImageName15"];
        GuideTextID15 = Convert.ToInt32(data["GuideTextID15"]);

    }
}
/// <summary>
/// 敌人属性表
/// </summary>
public class EnemyAttribute_Data : DataBase
{
    /// <summary>
    /// Name is copied verbatim; AIID and AnimationID are plain integers that this record does not
    /// resolve to other records.
    /// </summary>
    public string Name;
    public int AIID;
    public int AnimationID;

    /// <summary>
    /// Reads only the four columns ID, Name, AIID and AnimationID; any other columns in the row are
    /// ignored.
    /// </summary>
    public override void InitData(Dictionary<string, string> data)
    {
        ID = Convert.ToInt32(data["ID"]);
        Name = data["Name"];
        AIID = Convert.ToInt32(data["AIID"]);
        AnimationID = Convert.ToInt32(data["AnimationID"]);
    }
}
/// <summary>
/// 敌人AI表
/// </summary>
public class EnemyAI_Data : DataBase
{
    /// <summary>
    /// All six AI values are whole numbers read with Convert.ToInt32, so a fractional cell such as
    /// 1.5 throws FormatException rather than rounding.
    /// </summary>
    public int Type;
    public int SearchRange;
    public int BattleRange;
    public int Speed;
    public int ScSpeed;
    public int SpeedRange;

    public override void InitData(Dictionary<string, string> data)
    {
        ID = Convert.ToInt32(data["ID"]);
        Type = Convert.ToInt32(data["Type"]);
        SearchRange = Convert.ToInt32(data["SearchRange"]);
        BattleRange = Convert.ToInt32(data["BattleRange"]);
        Speed = Convert.ToInt32(data["Speed"]);
        ScSpeed = Convert.ToInt32(data["ScSpeed"]);
        SpeedRange = Convert.ToInt32(data["SpeedRange"]);
    }
}

/// <summary>
/// CGAnimation数据 
/// </summary>
public class CGAnimation_Data : DataBase
{
    /// <summary>
    /// Besides ID, TalkEventID is the only numeric column of a cutscene row; the other eleven
    /// values are names kept as strings.
    /// </summary>
    public int TalkEventID;
    public string CGName;
    public string CG_BG_Name;
    public string CG1Ani_Name_JT;
    public string CG2Ani_Name_CY;
    public string CG_Sound_CY;
    public string CG3Ani_Name_LT;
    public string CG_Sound_LT;
    public string CG4Ani_Name_YT;
    public string CG_Sound_YT;
    public string CG5Ani_Name_ALL;
    public string CG_Sound_ALL;

    /// <summary>
    /// Converts ID and TalkEventID to integers, then copies the eleven name columns as they are.
    /// </summary>
    public override void InitData(Dictionary<string, string> data)
    {
        ID = Convert.ToInt32(data["ID"]);
        TalkEventID = Convert.ToInt32(data["TalkEventID"]);
        CGName = data["CGName"];
        CG_BG_Name = data["CG_BG_Name"];
        CG1Ani_Name_JT = data["CG1Ani_Name_JT"];
        CG2Ani_Name_CY = data["CG2Ani_Name_CY"];
        CG_Sound_CY = data["CG_Sound_CY"];
        CG3Ani_Name_LT = data["CG3Ani_Name_LT"];
        CG_Sound_LT = data["CG_Sound_LT"];
        CG4Ani_Name_YT = data["CG4Ani_Name_YT"];
        CG_Sound_YT = data["CG_Sound_YT"];
        CG5Ani_Name_ALL = data["CG5Ani_Name_ALL"];
        CG_Sound_ALL = data["CG_Sound_ALL"];
    }
}


/// <summary>
/// Maps one animation row to string entries for idle, move, push and attack in four directions plus
/// death, stored in auto-properties rather than the public fields the other records use; InitData
/// fills all of them.
/// </summary>
public class RoleAnimation_Data : DataBase
{
    /// <summary>
    /// 动画组ID
    /// </summary>
    public string AnimationName
    {
        get;
        set;
    }

    /// <summary>
    /// 上下左右待机
    /// </summary>
    public string ForwardIdle
    {
        get;
        set;
    }

    public string LeftIdle
    {
        get;
        set;
    }

    public string RightIdle
    {
        get;
        set;
    }

    public string BackIdle
    {
        get;
        set;
    }

    ///上下左右行动
    public string LeftMove
    {
        get;
        set;
    }

    public string RightMove
    {
        get;
        set;
    }

    public string UpMove
    {
        get;
        set;
    }

    public string DownMove
    {
        get;
        set;
    }

    ///上下左右推住
    public string LeftPush
    {
        get;
        set;
    }

    public string RightPush
    {
        get;
        set;
    }

    public string UpPush
    {
        get;
        set;
    }

    public string DownPush
    {
        get;
        set;
    }

    ///上下左右攻击
    public string LeftAttack
    {
        get;
        set;
    }

    public string RightAttack
    {
        get;
        set;
    }

    public string UpAttack
    {
        get;
        set;
    }

    public string DownAttack
    {
        get;
        set;
    }

    ///死亡
    public string Death
    {
        get;
        set;
    }

    /// <summary>
    /// Converts ID, then copies the eighteen string columns as they are; nothing checks that a
    /// direction entry is non-empty.
    /// </summary>
    public override void InitData(Dictionary<string, string> data)
    {
        ID = Convert.ToInt32(data["ID"]);
        AnimationName = data["AnimationName"];
        ForwardIdle = data["ForwardIdle"];
        LeftIdle = data["LeftIdle"];
        RightIdle = data["RightIdle"];
        BackIdle = data["BackIdle"];
        LeftMove = data["LeftMove"];
        RightMove = data["RightMove"];
        UpMove = data["UpMove"];
        DownMove = data["DownMove"];
        LeftPush = data["LeftPush"];
        RightPush = data["RightPush"];
        UpPush = data["UpPush"];
        DownPush = data["DownPush"];
        LeftAttack = data["LeftAttack"];
        RightAttack = data["RightAttack"];
        UpAttack = data["UpAttack"];
        DownAttack = data["DownAttack"];
        Death = data["Death"];
    }
}

/// <summary>
/// 教程数据表
/// </summary>
public class Tutorial_Data : DataBase
{
    /// <summary>
    /// 教程阶段
    /// </summary>
    public int TutorialPhase
    {
        get;
        set;
    }

    /// <summary>
    /// 教程步骤ID
    /// </summary>
    public int TutorialStepID
    {
        get;
        set;
    }

    /// <summary>
    /// UI位置X
    /// </summary>
    public int Tutorial_X
    {
        get;
        set;
    }

    /// <summary>
    /// UI位置Y
    /// </summary>
    public int Tutorial_Y
    {
        get;
        set;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data"></param>
    public override void InitData(Dictionary<string, string> data)
    {
        // Unlike the other records here, this one does not assign ID itself; DataBase.InitData
        // handles the row first, and the four tutorial columns are read after it.
        base.InitData(data);
        // Tutorial_X and Tutorial_Y are read as integers, so UI positions are whole numbers and a
        // cell like 10.5 throws FormatException.
        TutorialPhase = Convert.ToInt32(data["TutorialPhase"]);
        TutorialStepID = Convert.ToInt32(data["TutorialStepID"]);
        Tutorial_X = Convert.ToInt32(data["Tutorial_X"]);
        Tutorial_Y = Convert.ToInt32(data["Tutorial_Y"]);
    }
}
