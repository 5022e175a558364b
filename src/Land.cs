/*
 * Plain floor tile. Its prefab and sprite depend on whether the stage is special and on IsFull,
 * and it adds no reaction to the player or boxes.
 */
using System;
using UnityEngine;

public class Land : SceneBase
{
	public override void InitObj(Transform levelRoot)
	{
		// Special stages take precedence. IsFull is not checked there, so every land tile on a
		// special stage uses the SpecialLand prefab.
		if (Singletone<StageManager>.Instance.CureentStage.IsSpecial)
		{
			MPobj = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.SpecialLand)) as GameObject;
			MPobj.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "Land_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
		}
		else if (!IsFull)
		{
			MPobj = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.MapLand)) as GameObject;
			MPobj.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "Land_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
		}
		else
		{
			// Full tiles use the FullLand prefab and a "Full_" sprite. For example, a MapType of 2
			// loads "Full_2" rather than "Land_2".
			MPobj = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.FullLand)) as GameObject;
			MPobj.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "Full_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
		}
		InitPosition(levelRoot);
	}
}
