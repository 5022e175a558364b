/*
 * The goal object: it is spawned at depth -6, registered on the tile at its position and given
 * type 3. Touching it ends play and opens the end page.
 */
using Game.Data;
using UnityEngine;

public class FinishPoint :BoxBase
{
    public override void Init(LevelConfig_Data leveConfig_Data)
    {
        Box = Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.FinishGirl)) as GameObject;
        Singletone<LevelManager>.Instance.MoveFix(Box.transform, leveConfig_Data.PositionX, leveConfig_Data.PositionY, -6);
        // The config ID is not copied here, so ID keeps its default.
        will_X = Current_X = leveConfig_Data.PositionX;
        will_Y = Current_Y = leveConfig_Data.PositionY;

        // Registers with every tile in the level dictionary that shares its coordinates.
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            if (will_X == item.Value.X && will_Y == item.Value.Y)
            {
                item.Value.AddBox(this);
            }
        }
        boxType = 3;
    }

    public override void TriggerImapct()
    {
        base.TriggerImapct();
        Singletone<LevelManager>.Instance.PlayEnd();
        Singletone<UIManager>.Instance.AddPage<PlayEndPageView, NoAnimationPageControl>(true);
    }
}
