/*
 * Drives one enemy piece on the level grid, created from a data row looked up by ID and placed by
 * Init, which must run before any move. ExcuteAcition and NoBoxAction are the entry points after a
 * push: either the enemy is shoved one cell and then dies or continues, or it takes a normal AI
 * step. All state changes go through SetState, which ignores requests once play has stopped or the
 * enemy is dead. MoveOne and MoveN animate through LevelManager and restore its IsAIAndPlayMove
 * flag when the tween ends. They also keep CurrentMP, the grid cell under the enemy, in step with
 * Current_X and Current_Y.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class EnemyBase : BoxBase
{
    public int EnemyID;
    public string Name;
    public int AIID;
    public MoveDirect EnemyDirect;
    public EnemyState M_EnemyState;
    private EnemyAI m_EnemyAI;

    public EnemyAI EnemyAI => m_EnemyAI;

    /// <summary>
    /// Scene cell the enemy stands on; Init and both move methods reassign it by searching SBDic
    /// for matching coordinates.
    /// </summary>
    private SceneBase CurrentMP = new SceneBase();

    public SceneBase m_CurrentMP => CurrentMP;

    private EnemyAttribute_Data m_EnemyAttribute_Data;
    public GameObject EnemyObj;

    public RoleAnimation EnemyRoleAnimation = new RoleAnimation();
    private SpriteRenderer EnemyAniSprite = new SpriteRenderer();

    private MeshRenderer EnemyAniMeshRenderer = new MeshRenderer();

    private SpriteRenderer SpeedChangeSprite = new SpriteRenderer();

    public EnemyBase(int EnemyID)
    {
        m_EnemyAttribute_Data = DataToObject<EnemyAttribute_Data>.GetDataForID(EnemyID);
        this.EnemyID = m_EnemyAttribute_Data.ID;
        Name = m_EnemyAttribute_Data.Name;
        AIID = m_EnemyAttribute_Data.AIID;
        M_EnemyState = EnemyState.Idle;
    }

    /// <summary>
    /// Spawns the prefab at the configured cell and binds the animation and buff renderers. The
    /// prefab must contain the children "BossAnimation1" and "BossAnimation1/Buff", or the Find and
    /// GetComponent chain fails.
    /// </summary>
    public override void Init(LevelConfig_Data leveConfig_Data)
    {
        #region GameObject

        EnemyObj =
            Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.Boss))
                as GameObject;
        #endregion
        Singletone<LevelManager>.Instance.MoveFix(EnemyObj.transform, leveConfig_Data.PositionX,
            leveConfig_Data.PositionY, -10);
        will_X = Current_X = leveConfig_Data.PositionX;
        will_Y = Current_Y = leveConfig_Data.PositionY;
        // A linear scan of every cell; when several cells share the coordinates, the last one
        // wins. If none match, CurrentMP keeps its earlier value.
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            if (will_X == item.Value.X && will_Y == item.Value.Y)
            {
                CurrentMP = item.Value;
            }
        }

        boxType = 3;
        m_EnemyAI = new EnemyAI(this);
        EnemyAniMeshRenderer = EnemyObj.transform.Find("BossAnimation1").GetComponent<MeshRenderer>();
        EnemyRoleAnimation.InitAnimation(m_EnemyAttribute_Data.AnimationID, EnemyAniMeshRenderer);
        SpeedChangeSprite = EnemyObj.transform.Find("BossAnimation1/Buff").GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Clears IsAIAndPlayMove before handing control to the AI. The completion of MoveOne or MoveN
    /// sets it back to true.
    /// </summary>
    public void EnemyAIMove()
    {
        Singletone<LevelManager>.Instance.IsAIAndPlayMove = false;
        m_EnemyAI.EnemyMove();
    }

    private void EnemyAIMoveForMoved()
    {
        Singletone<LevelManager>.Instance.IsAIAndPlayMove = false;
        m_EnemyAI.EnemyMoveForMoved();
    }

    /// <summary>
    /// Records the new state before acting on it. EnemyDeath is terminal, because the guard rejects
    /// every later call.
    /// </summary>
    private void SetState(EnemyState enemyState)
    {
        if (Singletone<LevelManager>.Instance.m_PlayState != PlayState.Progressing ||
            M_EnemyState == EnemyState.EnemyDeath)
            return;
        M_EnemyState = enemyState;
        switch (enemyState)
        {
            case EnemyState.AIMove:
                Log.W("EnemyState is AIMoving");
                EnemyAIMove();
                break;
            case EnemyState.AIMoved:
                Log.W("EnemyState is AIMoving");
                EnemyAIMoveForMoved();
                break;
            case EnemyState.EnemyDeath:
                Log.W("EnemyState is  Death");
                EnemyDealthEffect();
                break;
            case EnemyState.EnemyWin:
                Log.W("EnemyState is  Win");
                Singletone<LevelManager>.Instance.PlayEnd();
                Singletone<UIManager>.Instance.AddPage<PlayEndPageView, NoAnimationPageControl>(false);
                break;
        }
    }

    /// <summary>
    /// Reacts to a box move. If the box's target cell is the enemy's cell, the enemy is pushed one
    /// cell in the player's direction. For example, a box headed to (3,4) onto an enemy at (3,4)
    /// with the player facing Up gives a target of (3,5). Any other box move lets the AI take a
    /// normal step.
    /// </summary>
    public void ExcuteAcition(MoveBox box)
    {
        // After the level ends, a push changes nothing.
        if (Singletone<LevelManager>.Instance.m_PlayState == PlayState.End)
        {
            return;
        }

        int _X = box.will_X;
        int _Y = box.will_Y;
        if (box.will_X == Current_X && box.will_Y == Current_Y)
        {
            switch (Singletone<LevelManager>.Instance.PlayerBase.M_player_MoveDirect)
            {
                case MoveDirect.Up:
                    _Y = _Y + 1;
                    break;
                case MoveDirect.Down:
                    _Y = _Y - 1;
                    break;
                case MoveDirect.Left:
                    _X = _X - 1;
                    break;
                case MoveDirect.Right:
                    _X = _X + 1;
                    break;
            }

            SceneBase MPForwardSceneBase = null;
            foreach (var item in Singletone<LevelManager>.Instance.SBDic)
            {
                if (_X == item.Value.X && _Y == item.Value.Y)
                {
                    MPForwardSceneBase = item.Value;
                }
            }

            // These checks are separate ifs, not else-ifs. When no cell exists at the target, no
            // state change happens.
            if (MPForwardSceneBase != null)
            {
                // A box already on the destination cell crushes the enemy in place, with no move.
                if (MPForwardSceneBase.CunrrentBox.Count > 0)
                {
                    SetState(EnemyState.EnemyDeath);
                    return;
                }

                if (MPForwardSceneBase is Wall)
                {
                    Log.W("敌人开始移动");
                    SetState(EnemyState.EnemyDeath);
                }

                if (MPForwardSceneBase is Pitfall)
                {
                    // The enemy first slides into the pit, and only when the tween completes does
                    // it die and the drop sound play.
                    MoveOne(_X, _Y, () =>
                    {
                        SetState(EnemyState.EnemyDeath);
                        Singletone<AudioManager>.Instance.PlaySound(AudioType.DropHole);
                    });
                }

                if (MPForwardSceneBase is Land || MPForwardSceneBase is UnLand)
                {
                    // On open ground the enemy is shoved, and after the tween the AI continues
                    // through the AIMoved path.
                    MoveOne(_X, _Y, () => { SetState(EnemyState.AIMoved); });
                }
            }
        }
        else
        {
            SetState(EnemyState.AIMove);
        }
    }

    public void NoBoxAction()
    {
        SetState(EnemyState.AIMove);
    }

    /// <summary>
    /// The flag reset is appended to the caller's delegate, so it runs after the caller's own
    /// completion code. Coordinates and CurrentMP are updated at once, while the tween is still
    /// playing, so logic sees the new cell before the sprite arrives.
    /// </summary>
    public void MoveOne(int TargetX, int TargetY, System.Action CompleteMove)
    {
        CompleteMove += () => { Singletone<LevelManager>.Instance.IsAIAndPlayMove = true; };
        Singletone<LevelManager>.Instance.MoveFixAndAnimatior(EnemyObj.transform, TargetX, TargetY, -10, 0.2f,
            CompleteMove);
        Current_X = TargetX;
        Current_Y = TargetY;
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            if (Current_X == item.Value.X && Current_Y == item.Value.Y)
            {
                CurrentMP = item.Value;
            }
        }

        //动画

        EnemyRoleAnimation.PlayEnemyIdleAnimation();
    }

    /// <summary>
    /// Animates along a world-space path and reports each waypoint through WayPointChange. At the
    /// end it relocates CurrentMP from Current_X and Current_Y as they stand then, and the enemy
    /// dies if a box occupies that cell.
    /// </summary>
    public void MoveN(Vector3[] m_Path, System.Action<int> WayPointChange)
    {
        System.Action moveComplete = () =>
        {
            Singletone<LevelManager>.Instance.IsAIAndPlayMove = true;
            foreach (var item in Singletone<LevelManager>.Instance.SBDic)
            {
                if (Current_X == item.Value.X && Current_Y == item.Value.Y)
                {
                    CurrentMP = item.Value;
                }
            }

            if (CurrentMP.CunrrentBox.Count > 0)
            {
                SetState(EnemyState.EnemyDeath);
            }

            EnemyRoleAnimation.PlayEnemyIdleAnimation();
        };
        Singletone<LevelManager>.Instance.MoveFixForPathAndAnimatior(EnemyObj.transform, m_Path, 0.2f, WayPointChange,
            moveComplete);
    }


    /// <summary>
    /// Recolours every scene cell, plays the death animation and sound, and moves the enemy from
    /// the z of -10 used for moves to -4.
    /// </summary>
    private void EnemyDealthEffect()
    {
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            item.Value.SwitchColor(new Color(255, 255, 255, 0));
        }

        EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.Death);
        Singletone<AudioManager>.Instance.PlaySound(AudioType.Enemy_Death);
        EnemyObj.transform.position = new Vector3(EnemyObj.transform.position.x, EnemyObj.transform.position.y, -4);
        // The coroutine runs on GameMain.Instance, and the enemy object is destroyed one second
        // later so the death animation can play first.
        GameMain.Instance.StartCoroutine(EenemyDeath());
    }

    private IEnumerator EenemyDeath()
    {
        yield return new WaitForSeconds(1f);
        Object.Destroy(EnemyObj);
    }

    /// <summary>
    /// Picks the attack animation from where the player is relative to (X, Y). For example, X=5
    /// against player X=4 plays LeftAttack. The horizontal test takes precedence, and identical
    /// positions play no attack animation.
    /// </summary>
    public void EnemyWin(int X, int Y)
    {
        if (X > Singletone<LevelManager>.Instance.PlayerBase.X)
        {
            EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.LeftAttack);
        }
        else if (X < Singletone<LevelManager>.Instance.PlayerBase.X)
        {
            EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.RightAttack);
        }
        else if (Y < Singletone<LevelManager>.Instance.PlayerBase.Y)
        {
            EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.UpAttack);
        }
        else if (Y > Singletone<LevelManager>.Instance.PlayerBase.Y)
        {
            EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.DownAttack);
        }

        Singletone<AudioManager>.Instance.PlaySound(AudioType.Attack);
        Singletone<LevelManager>.Instance.PlayerBase.PlayerDeathAnimation();
        // Through SetState this ends the level and opens the end page with false, but only while
        // play is still Progressing.
        SetState(EnemyState.EnemyWin);
    }

    /// <summary>
    /// Shows the buff sprite fully opaque, fades its alpha to zero over 1.5 seconds with DOTween,
    /// and then hides it.
    /// </summary>
    public void OpenSpeedTarget()
    {
        Singletone<AudioManager>.Instance.PlaySound(AudioType.Fury);
        this.SpeedChangeSprite.color = new Color(1f, 1f, 1f, 1f);
        this.SpeedChangeSprite.enabled = true;
        this.SpeedChangeSprite.DOColor(new Color(1f, 1f, 1f, 0f), 1.5f).OnComplete(delegate()
        {
            this.SpeedChangeSprite.enabled = false;
        });
    }
}
