/*
 * Pit tile. When the player lands on it, play ends, the end page opens with false, the drop sound
 * plays and the player's death animation starts.
 */
using System;
using UnityEngine;

public class Pitfall : SceneBase
{
	public override void PlayerImpact()
	{
		base.PlayerImpact();
		Singletone<LevelManager>.Instance.PlayEnd();
		Singletone<UIManager>.Instance.AddPage<PlayEndPageView, NoAnimationPageControl>(false);
		Singletone<AudioManager>.Instance.PlaySound(AudioType.DropHole);
		Log.D("玩家死亡弹出死亡UI");
		// Setting the Death state makes RoleAnimation ignore later Play calls, so this frame stays
		// on screen.
		Singletone<LevelManager>.Instance.PlayerBase.PlayerDeathAnimation();
	}

	public override void InitObj(Transform levelRoot)
	{
		MPobj = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.MapPitfall)) as GameObject;
		MPobj.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "Pitfall_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
		InitPosition(levelRoot);
	}
}
