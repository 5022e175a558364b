/*
 * Goal tile. It records boxes that rest on goals in the shared LevelManager.finMaps list. On
 * special stages it finishes the stage once enough goals are covered. SceneBase.AddBox and
 * RemvoeBox call BoxImpact and LevaeBoxImpact only for a MoveBox, which keeps the list in step
 * with boxes arriving and leaving.
 */
using System;
using UnityEngine;

public class FinMap : SceneBase
{
	public override void BoxImpact()
	{
		base.BoxImpact();
		Singletone<LevelManager>.Instance.finMaps.Add(this);
		Log.D("改变地形");
		// Only special stages end here, once the list holds 37 or more entries. On other stages a
		// box arriving only updates the list.
		if (Singletone<LevelManager>.Instance.finMaps.Count >= 37 && Singletone<StageManager>.Instance.CureentStage.IsSpecial)
		{
			Singletone<AchivementManager>.Instance.StageUnlockAchivement(Singletone<StageManager>.Instance.CureentStage);
			Singletone<LevelManager>.Instance.PlayEnd();
			Singletone<LevelManager>.Instance.LevelEnd();
			Singletone<UIManager>.Instance.CloseWindow();
			// The stage is marked Pass before UpdateStageForGame and AutoSave, so the saved
			// progress includes it. The same stage ID is then restarted through StartGameForUI.
			Singletone<StageManager>.Instance.CureentStage.ChageStageState(StageStateType.Pass);
			Singletone<StageManager>.Instance.UpdateStageForGame();
			Singletone<SaveWrite>.Instance.AutoSave();
			Singletone<LevelManager>.Instance.StartGameForUI(Singletone<StageManager>.Instance.CureentStage.StageID);
			Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM + Singletone<StageManager>.Instance.CureentStage.CGShow.cGAnimation_Data.CGName);
		}
	}

	public override void LevaeBoxImpact()
	{
		base.LevaeBoxImpact();
		Singletone<LevelManager>.Instance.finMaps.Remove(this);
	}

	public override void InitObj(Transform levelRoot)
	{
		// The object is built from the pitfall prefab and skinned with the stage's land sprite.
		MPobj = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.MapPitfall)) as GameObject;
		MPobj.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "Land_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
		InitPosition(levelRoot);
	}
}
