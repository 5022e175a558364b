/*
 * Swaps a character's single image between static frames, one per RoleAnimationStateType, loaded
 * from a RoleAnimation_Data row. One InitAnimation overload drives a SpriteRenderer through
 * PlayAnimation and PlayidleAniamtion. The other drives a MeshRenderer's material texture through
 * PlayMeshRendererAnimation and PlayEnemyIdleAnimation. Once the Death state is set, both Play
 * methods ignore further state changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class RoleAnimation
{
	public SpriteRenderer RoleImageComponent;

	public MeshRenderer RoleMeshRendererComponent;

	/// <summary>
	/// The last state set by a Play method. The idle methods read it to pick the facing but do not
	/// change it.
	/// </summary>
	public RoleAnimationStateType CurrentRoleAnimationStateType;

	private Dictionary<RoleAnimationStateType, Sprite> RoleAnimationDic = new Dictionary<RoleAnimationStateType, Sprite>();

	/// <summary>
	/// Reads every property of the data row by reflection and loads the sprite named by its string
	/// value. Property i maps to enum value i - 1, so the first property gets no state. The mapping
	/// depends on the order GetProperties returns and on the enum order matching it. Dictionary.Add
	/// throws if the same instance is initialised twice.
	/// </summary>
	public void InitAnimation(int AnimationID, SpriteRenderer RoleImage)
	{
		RoleImageComponent = RoleImage;
		RoleAnimation_Data animationData = DataToObject<RoleAnimation_Data>.GetDataForID(AnimationID);
		PropertyInfo[] properties = animationData.GetType().GetProperties();
		for (int i = 0; i < properties.Length; i++)
		{
			Sprite sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.Sprite, properties[i].GetValue(animationData, null).ToString());
			if (i > 0)
			{
				RoleAnimationDic.Add((RoleAnimationStateType)(i - 1), sprite);
			}
		}
		// Starts on ForwardIdle. The lookup throws unless that state was mapped above.
		RoleImageComponent.sprite = RoleAnimationDic[RoleAnimationStateType.ForwardIdle];
	}

	/// <summary>
	/// Loads frames the same way, but shows each one as the mesh renderer material's main texture.
	/// </summary>
	public void InitAnimation(int AnimationID, MeshRenderer RoleImage)
	{
		RoleMeshRendererComponent = RoleImage;
		RoleAnimation_Data animationData = DataToObject<RoleAnimation_Data>.GetDataForID(AnimationID);
		PropertyInfo[] properties = animationData.GetType().GetProperties();
		for (int i = 0; i < properties.Length; i++)
		{
			Sprite sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.Sprite, properties[i].GetValue(animationData, null).ToString());
			if (i > 0)
			{
				RoleAnimationDic.Add((RoleAnimationStateType)(i - 1), sprite);
			}
		}
		RoleMeshRendererComponent.material.mainTexture = RoleAnimationDic[RoleAnimationStateType.ForwardIdle].texture;
	}

	public void PlayMeshRendererAnimation(RoleAnimationStateType AnimationName)
	{
		// Death is final: once it is set, later calls leave both the state and the image
		// unchanged.
		if (CurrentRoleAnimationStateType != RoleAnimationStateType.Death)
		{
			CurrentRoleAnimationStateType = AnimationName;
			RoleMeshRendererComponent.material.mainTexture = RoleAnimationDic[AnimationName].texture;
		}
	}

	public void PlayAnimation(RoleAnimationStateType AnimationName)
	{
		if (CurrentRoleAnimationStateType != RoleAnimationStateType.Death)
		{
			CurrentRoleAnimationStateType = AnimationName;
			RoleImageComponent.sprite = RoleAnimationDic[AnimationName];
		}
	}

	/// <summary>
	/// Shows the idle frame that faces the last move, push or attack direction. For example,
	/// LeftPush leads to LeftIdle and UpMove to BackIdle. Any other state, including Death, keeps
	/// the current sprite, and CurrentRoleAnimationStateType is not updated.
	/// </summary>
	public void PlayidleAniamtion()
	{
		switch (CurrentRoleAnimationStateType)
		{
		case RoleAnimationStateType.LeftMove:
		case RoleAnimationStateType.LeftPush:
		case RoleAnimationStateType.LeftAttack:
			RoleImageComponent.sprite = RoleAnimationDic[RoleAnimationStateType.LeftIdle];
			break;
		case RoleAnimationStateType.RightMove:
		case RoleAnimationStateType.RightPush:
		case RoleAnimationStateType.RightAttack:
			RoleImageComponent.sprite = RoleAnimationDic[RoleAnimationStateType.RightIdle];
			break;
		case RoleAnimationStateType.UpMove:
		case RoleAnimationStateType.UpPush:
		case RoleAnimationStateType.UpAttack:
			RoleImageComponent.sprite = RoleAnimationDic[RoleAnimationStateType.BackIdle];
			break;
		case RoleAnimationStateType.DownMove:
		case RoleAnimationStateType.DownPush:
		case RoleAnimationStateType.DownAttack:
			RoleImageComponent.sprite = RoleAnimationDic[RoleAnimationStateType.ForwardIdle];
			break;
		}
	}

	/// <summary>
	/// Applies the same facing-to-idle mapping to the mesh renderer's texture.
	/// </summary>
	public void PlayEnemyIdleAnimation()
	{
		switch (CurrentRoleAnimationStateType)
		{
		case RoleAnimationStateType.LeftMove:
		case RoleAnimationStateType.LeftPush:
		case RoleAnimationStateType.LeftAttack:
			RoleMeshRendererComponent.material.mainTexture = RoleAnimationDic[RoleAnimationStateType.LeftIdle].texture;
			break;
		case RoleAnimationStateType.RightMove:
		case RoleAnimationStateType.RightPush:
		case RoleAnimationStateType.RightAttack:
			RoleMeshRendererComponent.material.mainTexture = RoleAnimationDic[RoleAnimationStateType.RightIdle].texture;
			break;
		case RoleAnimationStateType.UpMove:
		case RoleAnimationStateType.UpPush:
		case RoleAnimationStateType.UpAttack:
			RoleMeshRendererComponent.material.mainTexture = RoleAnimationDic[RoleAnimationStateType.BackIdle].texture;
			break;
		case RoleAnimationStateType.DownMove:
		case RoleAnimationStateType.DownPush:
		case RoleAnimationStateType.DownAttack:
			RoleMeshRendererComponent.material.mainTexture = RoleAnimationDic[RoleAnimationStateType.ForwardIdle].texture;
			break;
		}
	}
}
