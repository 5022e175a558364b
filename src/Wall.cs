/*
 * Wall tile with a fixed "Wall" sprite. A box contact only logs, and PlayerBase.NoBox stops the
 * player in front of it.
 */
using System;
using UnityEngine;

public class Wall : SceneBase
{
	public override void BoxImpact()
	{
		base.BoxImpact();
		Log.D("撞墙");
	}

	public override void InitObj(Transform levelRoot)
	{
		MPobj = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.MapWall)) as GameObject;
		MPobj.GetComponent<SpriteRenderer>().sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "Wall");
		InitPosition(levelRoot);
	}
}
