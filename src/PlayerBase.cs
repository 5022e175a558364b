/*
 * Moves the player one grid cell per key press and resolves what happens at the target cell.
 * PlayerMove sets the target will_X/will_Y and calls FixPlayerPosition. That method either pushes
 * a box found at the target, leaving the player in place, or hands over to NoBox. NoBox walks the
 * player, stops it at a wall or breaks fragile floor. The move then tweens over 0.2 seconds while
 * IsMove blocks input. Holding Space during a step drags the box behind the player through
 * PlayDrag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBase
{
	/// <summary>
	/// Starts as an empty placeholder so it is not null before Init finds the start tile. NoBox
	/// replaces it with each tile entered.
	/// </summary>
	private SceneBase CurrentMP = new SceneBase();

	public GameObject Player;

	public int X;

	public int Y;

	/// <summary>
	/// Target cell of the step in progress. Between steps it equals X,Y, because FixPlayerPosition
	/// resets it.
	/// </summary>
	private int will_X;

	private int will_Y;

	private Dictionary<PlayerAniState, Sprite> PlayerDirectDic = new Dictionary<PlayerAniState, Sprite>();

	private MoveDirect m_player_MoveDirect;

	public MoveDirect M_player_MoveDirect { get => m_player_MoveDirect; }

	/// <summary>
	/// True while the move tween runs. It blocks PlayerMove until the tween callback clears it.
	/// </summary>
	private bool IsMove;

	private SpriteRenderer PlayerAniSprite = new SpriteRenderer();

	/// <summary>
	/// The box last pushed or dragged. PlayerMove takes no input while this box is still moving.
	/// </summary>
	private BoxBase HandboxBase;

	private RoleAnimation PlayerRoleAnimation = new RoleAnimation();

	public SceneBase m_CurrentMP { get => CurrentMP;  }

	public void Init(LevelConfig_Data leveConfig_Data)
	{
		Player = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.PlayerP)) as GameObject;
		X = will_X = leveConfig_Data.PositionX;
		Y = will_Y = leveConfig_Data.PositionY;
		Singletone<LevelManager>.Instance.MoveFix(Player.transform, leveConfig_Data.PositionX, leveConfig_Data.PositionY, -6);
		Sprite sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.Sprite, "nan_1");
		// These four sprites are stored here, but InitAnimation at the end of Init replaces the
		// renderer's sprite with ForwardIdle.
		PlayerDirectDic.Add(PlayerAniState.None, sprite);
		sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.Sprite, "nan_3");
		PlayerDirectDic.Add(PlayerAniState.Idle, sprite);
		sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.Sprite, "nan_4");
		PlayerDirectDic.Add(PlayerAniState.Move, sprite);
		sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.Sprite, "nan_2");
		PlayerDirectDic.Add(PlayerAniState.Push, sprite);
		PlayerAniSprite = Player.transform.Find("PlayerAnimation").GetComponent<SpriteRenderer>();
		PlayerAniSprite.sprite = PlayerDirectDic[PlayerAniState.None];
		Singletone<LevelManager>.Instance.IsAIAndPlayMove = true;
		// Scans every tile for the start cell. If several tiles share that cell, the last one
		// found wins.
		foreach (KeyValuePair<int, SceneBase> item in Singletone<LevelManager>.Instance.SBDic)
		{
			if (will_X == item.Value.X && will_Y == item.Value.Y)
			{
				CurrentMP = item.Value;
			}
		}
		PlayerRoleAnimation.InitAnimation(1, PlayerAniSprite);
	}

	/// <summary>
	/// Drags the box on the far side of the player's previous cell, in the move direction. It runs
	/// after NoBox has updated X,Y, so the box sits two cells behind the new position. For example,
	/// moving Down from (3,5) to (3,4) gives By = 4 + 2 = 6, the cell beyond the old one.
	/// </summary>
	private void PlayDrag()
	{
		Singletone<LevelManager>.Instance.isDrag = true;
		int Bx = will_X;
		int By = will_Y;
		if (m_player_MoveDirect == MoveDirect.Down)
		{
			By += 2;
		}
		else if (m_player_MoveDirect == MoveDirect.Up)
		{
			By -= 2;
		}
		else if (m_player_MoveDirect == MoveDirect.Left)
		{
			Bx += 2;
		}
		else if (m_player_MoveDirect == MoveDirect.Right)
		{
			Bx -= 2;
		}
		// The player faces back toward the dragged box, so moving Down plays UpPush.
		switch (m_player_MoveDirect)
		{
		case MoveDirect.Down:
			PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.UpPush);
			break;
		case MoveDirect.Up:
			PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.DownPush);
			break;
		case MoveDirect.Left:
			PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.RightPush);
			break;
		case MoveDirect.Right:
			PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.LeftPush);
			break;
		}
		BoxBase boxBase = Singletone<LevelManager>.Instance.boxBaseList.Find((BoxBase p) => p.will_X == Bx && p.will_Y == By);
		// A MoveBox found there is moved in the player's direction. Otherwise the step counts as a
		// plain move and ExcuteEnemyAI runs.
		if (boxBase != null)
		{
			if (boxBase is MoveBox)
			{
				HandboxBase = boxBase;
				(boxBase as MoveBox).BoxMove(m_player_MoveDirect);
			}
			else
			{
				Singletone<LevelManager>.Instance.ExcuteEnemyAI();
			}
		}
		else
		{
			Singletone<LevelManager>.Instance.ExcuteEnemyAI();
		}
	}

	/// <summary>
	/// Reads held keys once per call and takes only the first matching direction, checked in the
	/// order Down, Up, Right, Left. Nothing happens while the last handled box is moving, a
	/// tutorial or message is showing, a move tween is running, or IsAIAndPlayMove is false.
	/// </summary>
	public void PlayerMove()
	{
		if ((HandboxBase == null || !HandboxBase.IsMove) && !Singletone<TutorialManager>.Instance.IsTutorial && !Singletone<UIManager>.Instance.IsMessageing && !IsMove && Singletone<LevelManager>.Instance.IsAIAndPlayMove)
		{
			if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
			{
				// Down lowers Y and Up raises it, so grid Y grows upward.
				will_Y--;
				m_player_MoveDirect = MoveDirect.Down;
				FixPlayerPosition();
			}
			else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
			{
				will_Y++;
				m_player_MoveDirect = MoveDirect.Up;
				FixPlayerPosition();
			}
			else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			{
				will_X++;
				m_player_MoveDirect = MoveDirect.Right;
				FixPlayerPosition();
			}
			else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			{
				will_X--;
				m_player_MoveDirect = MoveDirect.Left;
				FixPlayerPosition();
			}
		}
	}

	/// <summary>
	/// If HaveBox returns false, a MoveBox was pushed: a push animation plays and the player stays
	/// in place. Otherwise a move animation plays and NoBox decides whether the player actually
	/// enters the cell.
	/// </summary>
	private void FixPlayerPosition()
	{
		if (HaveBox())
		{
			switch (m_player_MoveDirect)
			{
			case MoveDirect.Down:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.DownMove);
				break;
			case MoveDirect.Up:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.UpMove);
				break;
			case MoveDirect.Left:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.LeftMove);
				break;
			case MoveDirect.Right:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.RightMove);
				break;
			}
			NoBox();
		}
		else
		{
			switch (m_player_MoveDirect)
			{
			case MoveDirect.Down:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.DownPush);
				break;
			case MoveDirect.Up:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.UpPush);
				break;
			case MoveDirect.Left:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.LeftPush);
				break;
			case MoveDirect.Right:
				PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.RightPush);
				break;
			}
		}
		// Sets the target back to the position NoBox settled on. After a push, a wall or a blocked
		// step, that is still the old cell.
		will_X = X;
		will_Y = Y;
		IsMove = true;
		// If the enemy has already won, no tween runs and IsMove stays true, so PlayerMove takes
		// no further input.
		if (Singletone<LevelManager>.Instance.EnemyBase == null || Singletone<LevelManager>.Instance.EnemyBase.M_EnemyState != EnemyState.EnemyWin)
		{
			Singletone<CameraManager>.Instance.MoveFixCamera(X, Y, -7);
			Singletone<LevelManager>.Instance.MoveFixAndAnimatior(Player.transform, X, Y, -7, 0.2f, delegate
			{
				// Tile effects, such as a Pitfall ending the run, fire only after the tween lands.
				CurrentMP.PlayerImpact();
				Singletone<TutorialManager>.Instance.OpenTutorial(X, Y);
				PlayerRoleAnimation.PlayidleAniamtion();
				IsMove = false;
			});
		}
	}

	/// <summary>
	/// Returns false only when a MoveBox occupies the target and has been told to move. Any other
	/// box gets TriggerImapct and the method returns true; an empty cell also returns true.
	/// </summary>
	private bool HaveBox()
	{
		BoxBase boxBase = Singletone<LevelManager>.Instance.boxBaseList.Find((BoxBase p) => p.will_X == will_X && p.will_Y == will_Y);
		if (boxBase != null)
		{
			if (boxBase is MoveBox)
			{
				HandboxBase = boxBase;
				(boxBase as MoveBox).BoxMove(m_player_MoveDirect);
				return false;
			}
			boxBase.TriggerImapct();
			return true;
		}
		return true;
	}

	/// <summary>
	/// Finds the tile at the target cell and stops at the first match. If no tile is there, X,Y
	/// stay unchanged. A Wall reverts the target and still runs ExcuteEnemyAI. If EnemyIsWin
	/// reports true for the tile, nothing else happens.
	/// </summary>
	private void NoBox()
	{
		foreach (KeyValuePair<int, SceneBase> item in Singletone<LevelManager>.Instance.SBDic)
		{
			if (will_X != item.Value.X || will_Y != item.Value.Y)
			{
				continue;
			}
			if (item.Value is Wall)
			{
				will_X = X;
				will_Y = Y;
				Singletone<LevelManager>.Instance.ExcuteEnemyAI();
				break;
			}
			if (!Singletone<LevelManager>.Instance.EnemyIsWin(item.Value))
			{
				// Leaving a fragile UnLand tile turns it into a Pitfall, so stepping back onto it
				// ends the run.
				if (CurrentMP is UnLand)
				{
					Singletone<LevelManager>.Instance.ChangeMap<Pitfall>(CurrentMP);
					Singletone<AudioManager>.Instance.PlaySound(AudioType.MapBreak);
				}
				CurrentMP = item.Value;
				// PlayerStep counts only real changes of position.
				if (will_X != X || will_Y != Y)
				{
					Singletone<LevelManager>.Instance.PlayerStep++;
				}
				X = will_X;
				Y = will_Y;
				// Holding Space while stepping drags a box instead of going straight to the enemy
				// AI.
				if (Input.GetKey(KeyCode.Space))
				{
					PlayDrag();
				}
				else
				{
					Singletone<LevelManager>.Instance.ExcuteEnemyAI();
				}
			}
			break;
		}
	}

	public void PlayerDeathAnimation()
	{
		PlayerRoleAnimation.PlayAnimation(RoleAnimationStateType.Death);
	}
}
