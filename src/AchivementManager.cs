/*
 * Sends achievement unlocks to Steam when a stage is cleared, and registers Steam stats callbacks
 * that only log what they receive. Init has to run after SteamManager has initialized, or no
 * callbacks are created. StageUnlockAchivement unlocks the stage's pass achievement, then reads
 * LevelManager to decide the fragment and enemy-kill achievements. Each unlock calls StoreStats
 * right away, and Steam reports the result through OnAchievementStored. The Achievement class
 * holds the fifty names that ClaerAchivement resets.
 */
using UnityEngine;
using Steamworks;
using DG.Tweening;

public class AchivementManager : Singletone<AchivementManager>
{

    /// <summary>
    /// These fields keep the Steamworks.NET callback objects referenced for the life of the
    /// manager, because a callback stops being delivered once its object is collected.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;

    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    /// <summary>
    /// If Steam is not up, this returns before anything is registered, and later callbacks are lost
    /// until Init is called again. A second call replaces all three fields with new callback
    /// objects.
    /// </summary>
    public void Init()
    {
        if (!SteamManager.Initialized)
        {
            return;
        }


        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);


   
    }
    /// <summary>
    /// Apart from the initialization guard, this handler does nothing, so the received stats are
    /// not read here.
    /// </summary>
    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!SteamManager.Initialized)
            return;
    }

    private void OnUserStatsStored(UserStatsStored_t pCallback)
    {

    }

    /// <summary>
    /// A max progress of 0 marks a plain unlock. Any other value is a progress update, and 3 of 10
    /// logs "(3,10)".
    /// </summary>
    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {

        if (pCallback.m_nMaxProgress == 0)
        {
           
            Debug.Log("Achievement" + pCallback.m_rgchAchievementName + "unlocked");
        }
        else
        {
            Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
        }
    }

    /// <summary>
    /// Does nothing when Steam is not initialized. SetAchievement changes the local state and
    /// StoreStats uploads it, so every unlock causes its own upload.
    /// </summary>
    public void UnlockAchivement(string AchvieName)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }
        Log.D("AchvieName:"+ AchvieName);

        SteamUserStats.SetAchievement(AchvieName);
        SteamUserStats.StoreStats();

    }

    /// <summary>
    /// Clears each of ACH_1 to ACH_50 in turn. There is no SteamManager.Initialized check here, and
    /// no StoreStats call, so this method does not upload the cleared state.
    /// </summary>
    public void ClaerAchivement()
    {
        SteamUserStats.ClearAchievement(Achievement.ACH_1);
        SteamUserStats.ClearAchievement(Achievement.ACH_2);
        SteamUserStats.ClearAchievement(Achievement.ACH_3);
        SteamUserStats.ClearAchievement(Achievement.ACH_4);
        SteamUserStats.ClearAchievement(Achievement.ACH_5);

        SteamUserStats.ClearAchievement(Achievement.ACH_6);
        SteamUserStats.ClearAchievement(Achievement.ACH_7);
        SteamUserStats.ClearAchievement(Achievement.ACH_8);
        SteamUserStats.ClearAchievement(Achievement.ACH_9);
        SteamUserStats.ClearAchievement(Achievement.ACH_10);

        SteamUserStats.ClearAchievement(Achievement.ACH_11);
        SteamUserStats.ClearAchievement(Achievement.ACH_12);
        SteamUserStats.ClearAchievement(Achievement.ACH_13);
        SteamUserStats.ClearAchievement(Achievement.ACH_14);
        SteamUserStats.ClearAchievement(Achievement.ACH_15);

        SteamUserStats.ClearAchievement(Achievement.ACH_16);
        SteamUserStats.ClearAchievement(Achievement.ACH_17);
        SteamUserStats.ClearAchievement(Achievement.ACH_18);
        SteamUserStats.ClearAchievement(Achievement.ACH_19);
        SteamUserStats.ClearAchievement(Achievement.ACH_20);

        SteamUserStats.ClearAchievement(Achievement.ACH_21);
        SteamUserStats.ClearAchievement(Achievement.ACH_22);
        SteamUserStats.ClearAchievement(Achievement.ACH_23);
        SteamUserStats.ClearAchievement(Achievement.ACH_24);
        SteamUserStats.ClearAchievement(Achievement.ACH_25);

        SteamUserStats.ClearAchievement(Achievement.ACH_26);
        SteamUserStats.ClearAchievement(Achievement.ACH_27);
        SteamUserStats.ClearAchievement(Achievement.ACH_28);
        SteamUserStats.ClearAchievement(Achievement.ACH_29);
        SteamUserStats.ClearAchievement(Achievement.ACH_30);

        SteamUserStats.ClearAchievement(Achievement.ACH_31);
        SteamUserStats.ClearAchievement(Achievement.ACH_32);
        SteamUserStats.ClearAchievement(Achievement.ACH_33);
        SteamUserStats.ClearAchievement(Achievement.ACH_34);
        SteamUserStats.ClearAchievement(Achievement.ACH_35);

        SteamUserStats.ClearAchievement(Achievement.ACH_36);
        SteamUserStats.ClearAchievement(Achievement.ACH_37);
        SteamUserStats.ClearAchievement(Achievement.ACH_38);
        SteamUserStats.ClearAchievement(Achievement.ACH_39);
        SteamUserStats.ClearAchievement(Achievement.ACH_40);

        SteamUserStats.ClearAchievement(Achievement.ACH_41);
        SteamUserStats.ClearAchievement(Achievement.ACH_42);
        SteamUserStats.ClearAchievement(Achievement.ACH_43);
        SteamUserStats.ClearAchievement(Achievement.ACH_44);
        SteamUserStats.ClearAchievement(Achievement.ACH_45);

        SteamUserStats.ClearAchievement(Achievement.ACH_46);
        SteamUserStats.ClearAchievement(Achievement.ACH_47);
        SteamUserStats.ClearAchievement(Achievement.ACH_48);
        SteamUserStats.ClearAchievement(Achievement.ACH_49);
        SteamUserStats.ClearAchievement(Achievement.ACH_50);



    }
    /// <summary>
    /// 关卡解锁成就系统  /// 需要注意关卡自定义关卡实例化出来的 没有stage_Data这个东西
    /// </summary>
    /// <param name="stage"></param>
    public void StageUnlockAchivement(Stage stage)
    {
        // A custom stage has no stage_Data, so it has no achievements to unlock.
        if (stage.stage_Data == null) return;
        // The pass achievement is always attempted first. The two calls after it read LevelManager
        // as it is at the time of the call, so they must run before that state is reset for
        // another stage.
        UnlockAchivement(stage.stage_Data.PassAchivementName);

        StageGetFragmentAchivement(stage);

        StageKillMonsterAchivement(stage);



    }

    /// <summary>
    /// Unlocks only when LevelManager.isGetGold is set. Otherwise the fragment achievement is left
    /// alone.
    /// </summary>
    public void StageGetFragmentAchivement(Stage stage)
    {
        if (LevelManager.Instance.isGetGold)
        {
            UnlockAchivement(stage.stage_Data.GetFragmentAchivementName);
        }
    }

    /// <summary>
    /// A stage with no enemy, or with an enemy not in EnemyDeath, unlocks nothing here.
    /// </summary>
    public void StageKillMonsterAchivement(Stage stage)
    {
        if (LevelManager.Instance.EnemyBase != null)
        {
            if(LevelManager.Instance.EnemyBase.M_EnemyState == EnemyState.EnemyDeath)
                UnlockAchivement(stage.stage_Data.KillMonsterAchivementName);
        }
    }

}

/// <summary>
/// Fifty static string fields, each holding its own field name. They are static rather than const,
/// so they can be reassigned at runtime.
/// </summary>
public class Achievement
{
    public static string ACH_1 = "ACH_1";
    public static string ACH_2 = "ACH_2";
    public static string ACH_3 = "ACH_3";
    public static string ACH_4 = "ACH_4";
    public static string ACH_5 = "ACH_5";
    public static string ACH_6 = "ACH_6";
    public static string ACH_7 = "ACH_7";
    public static string ACH_8 = "ACH_8";
    public static string ACH_9 = "ACH_9";
    public static string ACH_10 = "ACH_10";
    public static string ACH_11 = "ACH_11";
    public static string ACH_12 = "ACH_12";
    public static string ACH_13 = "ACH_13";
    public static string ACH_14 = "ACH_14";
    public static string ACH_15 = "ACH_15";
    public static string ACH_16 = "ACH_16";
    public static string ACH_17 = "ACH_17";
    public static string ACH_18 = "ACH_18";
    public static string ACH_19 = "ACH_19";
    public static string ACH_20 = "ACH_20";
    public static string ACH_21 = "ACH_21";
    public static string ACH_22 = "ACH_22";
    public static string ACH_23 = "ACH_23";
    public static string ACH_24 = "ACH_24";
    public static string ACH_25 = "ACH_25";
    public static string ACH_26 = "ACH_26";
    public static string ACH_27 = "ACH_27";
    public static string ACH_28 = "ACH_28";
    public static string ACH_29 = "ACH_29";
    public static string ACH_30 = "ACH_30";
    public static string ACH_31 = "ACH_31";
    public static string ACH_32 = "ACH_32";
    public static string ACH_33 = "ACH_33";
    public static string ACH_34 = "ACH_34";
    public static string ACH_35 = "ACH_35";
    public static string ACH_36 = "ACH_36";
    public static string ACH_37 = "ACH_37";
    public static string ACH_38 = "ACH_38";
    public static string ACH_39 = "ACH_39";
    public static string ACH_40 = "ACH_40";
    public static string ACH_41 = "ACH_41";
    public static string ACH_42 = "ACH_42";
    public static string ACH_43 = "ACH_43";
    public static string ACH_44 = "ACH_44";
    public static string ACH_45 = "ACH_45";
    public static string ACH_46 = "ACH_46";
    public static string ACH_47 = "ACH_47";
    public static string ACH_48 = "ACH_48";
    public static string ACH_49 = "ACH_49";
    public static string ACH_50 = "ACH_50";

}
