/*
 * Fragile floor. It uses the unland prefab with a "Break_" sprite for each map type. Stepping on
 * it only logs; PlayerBase turns it into a Pitfall when the player walks off.
 */
using System;
using UnityEngine;

public class UnLand : SceneBase
{
	public override void PlayerImpact()
	{
		base.PlayerImpact();
		Log.D("改变地形");
	}

	public override void InitObj(Transform levelRoot)
	{
		MPobj = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.MapUnland)) as GameObject;
		MPobj.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "Break_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
		InitPosition(levelRoot);
	}
}
