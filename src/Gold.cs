/*
 * A coin. Init picks the hidden-gold prefab when IsGold is above 12 and the plain prefab
 * otherwise, keeps IsGold as GoldID, and registers the coin on no tile. Touching it plays a sound,
 * sets the level's gold flag, records a new GoldID once, then destroys and unlists the coin.
 */
using Game.Data;
using System.Collections.Generic;
using UnityEngine;

public class Gold : BoxBase
{
    public int GoldID;

    /// <summary>
    /// 生成金币
    /// </summary>
    public override void Init(LevelConfig_Data leveConfig_Data)
    {
        //实例化Object
        if (leveConfig_Data.IsGold > 12)
        {
            Box = Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.BoxHideGold)) as GameObject;
        }
        else
        {
            Box = Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.BoxGold)) as GameObject;
        }

        Singletone<LevelManager>.Instance.MoveFix(Box.transform, leveConfig_Data.PositionX, leveConfig_Data.PositionY, -2);
        will_X = Current_X = leveConfig_Data.PositionX;
        will_Y = Current_Y = leveConfig_Data.PositionY;
        GoldID = leveConfig_Data.IsGold;
        boxType = 2;
    }

    /// <summary>
    /// 当玩家与金币发生碰撞的时候
    /// </summary>
    public override void TriggerImapct()
    {
        base.TriggerImapct();
        Log.D("获取金币");
        Singletone<LevelManager>.Instance.isGetGold = true;
        Singletone<AudioManager>.Instance.PlaySound(AudioType.GetGold);
        // A GoldID of 0 is never recorded and a repeated ID is not added twice, but isGetGold is
        // set in every case.
        if (GoldID!=0 && !Singletone<LevelManager>.Instance.GoldCount.Contains(GoldID))
        {
            Singletone<LevelManager>.Instance.GoldCount.Add(GoldID);
            EventManager.SendEvent(EventTypeName.BattlePageView_Event);
        }
        Object.Destroy(Box);
        // Removed from boxBaseList after Destroy, so the level stops tracking it.
        Singletone<LevelManager>.Instance.boxBaseList.Remove(this);
    }
}
