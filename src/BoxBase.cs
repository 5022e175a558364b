/*
 * Base for grid objects: keeps the spawned object, its current and target tiles, its type and its
 * ID. Init spawns a plain box skinned by map type. Subclasses override Init and TriggerImapct.
 */
using UnityEngine;

public class BoxBase 
{
    /// <summary>
    /// 1=一般铁箱，2=金币，3=终点
    /// </summary>
    public int boxType;
    public GameObject Box;
    public int Current_X;
    public int Current_Y;
    public int ID;
    public int will_X;
    public int will_Y;
    public bool IsMove;

    /// <summary>
    /// 初始化Box位置
    /// </summary>
    public virtual void Init(LevelConfig_Data leveConfig_Data)
    {
        Box = Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.Box)) as GameObject;

        Box.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "box_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
        Singletone<LevelManager>.Instance.MoveFix(Box.transform, leveConfig_Data.PositionX, leveConfig_Data.PositionY, -3);
        // Current and target tiles both start at the configured position.
        will_X = Current_X = leveConfig_Data.PositionX;
        will_Y = Current_Y = leveConfig_Data.PositionY;
        ID = leveConfig_Data.ID;
    }

    /// <summary>
    /// Does nothing here; subclasses add the effect of touching the object.
    /// </summary>
    public virtual void TriggerImapct()
    {
    }
}
