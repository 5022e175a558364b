/*
 * Drives one enemy's turn. While searching, it floods the tiles the enemy can reach inside a
 * square range, and it switches to pursuit when the player stands on one of them. While pursuing,
 * it finds a route to the player's tile by depth-first search, tints that route and tweens the
 * enemy along it a few tiles per turn. EnemyMove or EnemyMoveForMoved is the per-turn entry; they
 * go through SearchPlayer and StartPursue to EnemyFollowToHit, which passes the chosen tiles to
 * MoveAniLock and then to EnemyBase.MoveN with a waypoint callback. The route lives in shared
 * fields: PathList is the current search branch, FastPathList the best route's IDs, LockPlayPath
 * the matching tiles and Step how many of them have been walked.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Per-enemy AI built from the EnemyAI_Data row whose ID is the enemy's AIID. Type 1 enemies switch
/// between Search and Battle depending on where the player is. Any other type starts in Battle, and
/// no shown code sets it back to Search.
/// </summary>
public class EnemyAI
{
    EnemyBase m_EnemyBase = null;
    public EnemyAI_Data m_EnemyAI_Data = null;
    AIState aIState = AIState.Search;
    #region path

   public AIState AIState { get { return aIState; } }

    /// <summary>
    /// Step count chosen by the latest MoveAniLock call: Speed normally, ScSpeed near the end of
    /// the route. MoveAniLock compares against it to show the speed-up once.
    /// </summary>
    int CurrentSpeed = 0;

    /// <summary>
    /// Count of LockPlayPath tiles already walked, so LockPlayPath[Step] is the next tile to enter
    /// and LockPlayPath[Step - 1] is where the last move ended. It is reset to 0 only when a new
    /// route is searched.
    /// </summary>
    int Step = 0;
    /*游玩家路径*/
    Stack<int> PathList = new Stack<int>();

    /// <summary>
    /// Route tiles in walking order, rebuilt from FastPathList and re-read from SBDic before each
    /// move.
    /// </summary>
    List<SceneBase> LockPlayPath = new List<SceneBase>();

    /// <summary>
    /// Tile IDs of the shortest route found so far, from the first step up to and including the
    /// player's tile; the enemy's own tile is not in it.
    /// </summary>
    List<int> FastPathList = new List<int>();

    /// <summary>
    /// IDs of tiles whose whole subtree failed to reach the target in the current route search. It
    /// is cleared only when a new search begins, not between the four start directions.
    /// </summary>
    List<int> DeathPathList = new List<int>();

    List<SceneBase> SearchSB = new List<SceneBase>();

    /// <summary>
    /// Tiles a Type 1 enemy has stood on or stepped through.
    /// </summary>
    Stack<SceneBase> MoveRecordStack = new Stack<SceneBase>();

    /// <summary>
    /// Reachable tiles inside the battle range; route searches only step onto these.
    /// </summary>
    List<SceneBase> BattleSB = new List<SceneBase>();

    /// <summary>
    /// Tiles of the current move in waypoint order, indexed by the waypoint number passed to the
    /// callback.
    /// </summary>
    List<SceneBase> MovePathForWin = new List<SceneBase>();
    #endregion

    /// <summary>
    /// Tile IDs found by the flood fill in discovery order; the list also serves as its visited
    /// set.
    /// </summary>
    List<int> SearchList = new List<int>();

    public EnemyAI(EnemyBase enemyBase)
    {
        m_EnemyBase = enemyBase;
        m_EnemyAI_Data = DataToObject<EnemyAI_Data>.GetDataForID(m_EnemyBase.AIID);
        if (m_EnemyAI_Data.Type == 1)
        {
            aIState = AIState.Search;
            // Computing the search range also tints it, so a Type 1 enemy shows its range before
            // its first move.
            UpdateSB(m_EnemyAI_Data.SearchRange, SearchSB, aIState);
            return;
        }
        aIState = AIState.Battle;
    }

    /// <summary>
    /// Per-turn entry that always replans. Clearing FastPathList before StartPursue makes
    /// EnemyFollowToHit's contains-check fail, so a fresh route is searched and Step goes back to
    /// 0.
    /// </summary>
    public void EnemyMoveForMoved()
    {
        if (aIState == AIState.Search)
        {
            LockPlayPath.Clear();
            PathList.Clear();
            FastPathList.Clear();

            SearchPlayer();
        }
        // Not an else: when SearchPlayer above spots the player, pursuit starts in the same call.
        if (aIState == AIState.Battle)
        {
            if (m_EnemyAI_Data.Type == 1)
            {
                // Records the standing tile once per turn; comparing with the top of the stack
                // avoids pushing the same tile twice in a row.
                if (MoveRecordStack.Count == 0 || MoveRecordStack.Peek().MapPiece_Data.ID != m_EnemyBase.m_CurrentMP.MapPiece_Data.ID)
                {
                    MoveRecordStack.Push(m_EnemyBase.m_CurrentMP);
                }
            }

            LockPlayPath.Clear();
            PathList.Clear();
            FastPathList.Clear();

            StartPursue();

            // A Type 1 enemy whose player left the battle range has dropped back to Search.
            // SearchPlayer redraws the search range and either sets the turn flag or re-arms
            // Battle, without moving this turn.
            if (aIState == AIState.Search)
            {
                SearchPlayer();
            }
        }
    }

    /// <summary>
    /// 没追击前
    /// </summary>
    public void EnemyMove()
    {
        //move
        if (aIState == AIState.Search)
        {
            LockPlayPath.Clear();
            PathList.Clear();
            FastPathList.Clear();

            SearchPlayer();
        }

        if (aIState == AIState.Battle)
        {
            if (m_EnemyAI_Data.Type == 1)
            {
                if (MoveRecordStack.Count == 0 || MoveRecordStack.Peek().MapPiece_Data.ID != m_EnemyBase.m_CurrentMP.MapPiece_Data.ID)
                {
                    MoveRecordStack.Push(m_EnemyBase.m_CurrentMP);
                }
            }

            // Unlike EnemyMoveForMoved, the route fields are kept here, so EnemyFollowToHit reuses
            // the current route and Step for as long as the player's tile is still ahead on that
            // route.
            StartPursue();


            if (aIState == AIState.Search)
            {
                SearchPlayer();
            }
        }
    }

    /// <summary>
    /// Recomputes and tints the search range, then switches to Battle and plays the alert sound if
    /// the player's X and Y match a tile in it. Only tiles the flood fill reached count, so walls,
    /// pitfalls and boxes can shield the player.
    /// </summary>
    private void SearchPlayer()
    {
        LockPlayPath.Clear();
        PathList.Clear();
        FastPathList.Clear();


        UpdateSB(m_EnemyAI_Data.SearchRange, SearchSB, aIState);
        for (int i = 0; i < SearchSB.Count; i++)
        {
            if (Singletone<LevelManager>.Instance.PlayerBase.X == SearchSB[i].X && Singletone<LevelManager>.Instance.PlayerBase.Y == SearchSB[i].Y)
            {
                Singletone<AudioManager>.Instance.PlaySound(AudioType.AddAttack);
                aIState = AIState.Battle;
            }
        }
        // Only the no-pursuit outcome sets the LevelManager flag here; when pursuit starts, this
        // method leaves the flag alone.
        if (aIState == AIState.Search)
        {
            Singletone<LevelManager>.Instance.IsAIAndPlayMove = true;
        }
    }

    /// <summary>
    /// For Type 1, the state is set to Search first and goes back to Battle only when the player
    /// stands in the reachable battle range, so leaving that range ends the chase. Other types
    /// always chase: the old route's tint is cleared before the move and the updated route is
    /// painted after it.
    /// </summary>
    private void StartPursue()
    {
        if (m_EnemyAI_Data.Type == 1)
        {
            //type1玩家在发现范围内 设置攻击范围
            aIState = AIState.Search;

            UpdateSB(m_EnemyAI_Data.BattleRange, BattleSB, AIState.Battle);

            for (int i = 0; i < BattleSB.Count; i++)
            {
                if (Singletone<LevelManager>.Instance.PlayerBase.X == BattleSB[i].X && Singletone<LevelManager>.Instance.PlayerBase.Y == BattleSB[i].Y)
                {
                    aIState = AIState.Battle;

                    EnemyFollowToHit();

                    return;
                }
            }
        }
        else
        {
            // Route searches only step onto BattleSB tiles, so the battle range is filled here too.
            UpdateSB(m_EnemyAI_Data.BattleRange, BattleSB, aIState);
            Type2LockShow(false);

            EnemyFollowToHit();

            Type2LockShow(true);

        }
    }

    #region MoveSection


    /// <summary>
    /// Replans only when the player's tile is missing from the part of the stored route not yet
    /// walked, so a player who stays ahead on the route is chased along it without a new search.
    /// Each start direction clears PathList but keeps FastPathList, so GetFastPath keeps the
    /// shortest route over all four; on a tie the earlier direction (Down, Up, Left, Right) wins.
    /// </summary>
    private void EnemyFollowToHit()
    {
        if (FastPathList.IndexOf(Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP.ID) < Step)
        {
            LockPlayPath.Clear();
            PathList.Clear();
            FastPathList.Clear();
            DeathPathList.Clear();
            Step = 0;

            PathList.Clear();
            DFSSearchPlayFirst(SceneDirectType.Down, m_EnemyBase.m_CurrentMP, null, Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP);
            PathList.Clear();
            DFSSearchPlayFirst(SceneDirectType.Up, m_EnemyBase.m_CurrentMP, null, Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP);
            PathList.Clear();
            DFSSearchPlayFirst(SceneDirectType.Left, m_EnemyBase.m_CurrentMP, null, Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP);
            PathList.Clear();
            DFSSearchPlayFirst(SceneDirectType.Right, m_EnemyBase.m_CurrentMP, null, Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP);

            LockPlayPath.Clear();
            if (FastPathList.Count > 0)
            {
                for (int i = 0; i < FastPathList.Count; i++)
                {
                    LockPlayPath.Add(Singletone<LevelManager>.Instance.SBDic[FastPathList[i]]);
                }
            }
           
        }
        // With no route the enemy does not move, and the turn flag is set directly.
        if (FastPathList.Count > 0 || LockPlayPath.Count > 0)
        {
            // Seeds the facing logic with the start tile, so the first waypoint's direction is
            // measured from where the enemy stood.
            BeforeX = m_EnemyBase.m_CurrentMP.X;
            BeforeY = m_EnemyBase.m_CurrentMP.Y;
            // Runs for each waypoint p the tween reaches. After MoveAniLock, Step minus the tiles
            // of this move is its first tile, so index = Step - (MovePathForWin.Count - p); e.g.
            // Step 5 and a move of 2 tiles give indexes 3 and 4 for p = 0 and 1.
            MoveAniLock((int p) =>
            {
                //敌人走到玩家位置前触发
                int index = Step - (MovePathForWin.Count - p);

                // Reaching the player's tile stops the tween and wins from the tile before it:
                // waypoint p - 1 within this move, or the enemy's m_CurrentMP when p is 0.
                if (MovePathForWin[p].ID == Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP.ID &&
                    MovePathForWin[p].X == Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP.X &&
                    MovePathForWin[p].Y == Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP.Y)
                {
                    m_EnemyBase.EnemyObj.transform.DOKill(false);

                    if (p == 0 || p >= MovePathForWin.Count)
                    {
                        m_EnemyBase.EnemyWin(m_EnemyBase.m_CurrentMP.X, m_EnemyBase.m_CurrentMP.Y);
                    }
                    else
                    {
                        int previousIndex = p - 1;
                        m_EnemyBase.EnemyWin(MovePathForWin[previousIndex].X, MovePathForWin[previousIndex].Y);
                    }

                    return;
                }


                // Type 1 redraws its battle range at every waypoint; UpdateSB first clears every
                // tile's tint.
                if (m_EnemyAI_Data.Type == 1)
                {
                    UpdateSB(m_EnemyAI_Data.BattleRange, BattleSB, aIState);
                }

                // Turns the enemy toward this waypoint, then paints the rest of the route from
                // Step up to the player's tile.
                if (LockPlayPath.Count > 0)
                {
                    m_EnemyBase.EnemyDirect = EnemyDirect(LockPlayPath[index].X, LockPlayPath[index].Y);
                    for (int i = Step; i < LockPlayPath.Count; i++)
                    {
                        int tileIndex = i;
                        if (i >= LockPlayPath.Count)
                        {
                            tileIndex = LockPlayPath.Count - 1;
                        }

                        LockPlayPath[tileIndex].SwitchColor(Color.blue);
                        if (LockPlayPath[tileIndex].ID == Singletone<LevelManager>.Instance.PlayerBase.m_CurrentMP.ID)
                        {
                            break;
                        }
                    }
                }
            });
        }
        else
        {
            Singletone<LevelManager>.Instance.IsAIAndPlayMove = true;
        }
    }

    /// <summary>
    /// Plans one turn's move: it picks the step count, copies the next route tiles into tween
    /// waypoints and MovePathForWin, advances Step and starts the tween. A box or pitfall on a tile
    /// about to be entered aborts the move and replans through StartPursue instead.
    /// </summary>
    private void MoveAniLock(System.Action<int> WaypointChangeCallBack)
    {
        // Re-reads the route tiles from SBDic, so the box and pitfall checks below see the tiles
        // currently registered there.
        RefresLockPlayPath();

        int BeforeStep = Step;
        int AfterStep = BeforeStep + m_EnemyAI_Data.Speed;
        MovePathForWin.Clear();

        Vector3[] movePath = new Vector3[m_EnemyAI_Data.Speed];

        // Speeds up when the tiles left after a normal move are within SpeedRange. E.g. a route of
        // 10 tiles, Step 6, Speed 1 and SpeedRange 3 give 10 - 7 = 3 ≤ 3, so ScSpeed is used. A
        // zero SpeedRange or ScSpeed turns this off.
        if (m_EnemyAI_Data.SpeedRange != 0 && m_EnemyAI_Data.ScSpeed != 0 && LockPlayPath.Count - AfterStep <= m_EnemyAI_Data.SpeedRange)
        {
            AfterStep = BeforeStep + m_EnemyAI_Data.ScSpeed;

            // OpenSpeedTarget is called only on the turn the faster speed is first taken.
            if (CurrentSpeed != m_EnemyAI_Data.ScSpeed)
            {
                m_EnemyBase.OpenSpeedTarget();
            }
            CurrentSpeed = m_EnemyAI_Data.ScSpeed;
            movePath = new Vector3[m_EnemyAI_Data.ScSpeed];
        }
        else
        {
            CurrentSpeed = m_EnemyAI_Data.Speed;
        }
        for (int i = BeforeStep; i < AfterStep; i++)
        {
            // When the route ends before the step count runs out, the waypoints are cut to the
            // tiles taken, which end on the route's final tile, and the loop stops.
            if (i >= LockPlayPath.Count)
            {
                System.Array.Resize(ref movePath, i - BeforeStep);
                break;
            }
            else
            {
                Step++;
                SceneBase scb = LockPlayPath[i];

                // Step has already advanced at this point; StartPursue replans, and this call
                // returns without starting a tween.
                if (scb.CunrrentBox.Count > 0 || scb is Pitfall)
                {
                    LockPlayPath.Clear();
                    PathList.Clear();
                    FastPathList.Clear();

                    StartPursue();
                    return;
                }
                if (m_EnemyAI_Data.Type == 1)
                {
                    MoveRecordStack.Push(scb);
                }
                movePath[i - BeforeStep] = new Vector3(scb.X, scb.Y, -10);
                MovePathForWin.Add(scb);
            }
        }

        // Current_X and Current_Y jump to the move's final tile before the tween runs, so range
        // updates in the waypoint callback are centred on the destination.
        SceneBase endTile = LockPlayPath[Step - 1];

        m_EnemyBase.Current_X = endTile.X;
        m_EnemyBase.Current_Y = endTile.Y;
        m_EnemyBase.MoveN(movePath, WaypointChangeCallBack);
    }

    #endregion
    /// <summary>
    /// 构建敌人巡逻怪物
    /// </summary>
    private void UpdateSB(int Range, List<SceneBase> SB, AIState aIState)
    {
        // Clears every tile's tint, then collects the tiles that are neither walls nor pitfalls in
        // the square of side 2 × Range + 1 around Current_X, Current_Y. AISearchMap then cuts this
        // down to the tiles reachable from the enemy's tile. E.g. Range 2 at (5, 5) covers X and Y
        // from 3 to 7, at most 25 tiles.
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            item.Value.SwitchColor(new Color(255, 255, 255, 0f));
        }

        SB.Clear();

        int minX = m_EnemyBase.Current_X - Range;
        int maxX = m_EnemyBase.Current_X + Range;
        int maxY = m_EnemyBase.Current_Y + Range;
        int minY = m_EnemyBase.Current_Y - Range;


        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            if (item.Value.X <= maxX && item.Value.X >= minX && item.Value.Y >= minY && item.Value.Y <= maxY)
            {
                if (!(item.Value is Wall) && !(item.Value is Pitfall))
                {
                    SB.Add(item.Value);
                }
            }
        }

        AISearchMap(SB);
    }

    /// <summary>
    /// Depth-first search from CurrentAP toward FinishAP over BattleSB tiles; when it reaches the
    /// target, GetFastPath stores the route. A neighbour is refused if it is outside BattleSB, a
    /// wall, a pitfall, holds a box, is the tile just left, is already on PathList or is marked
    /// dead.
    /// </summary>
    private void DFSSearchPlayNEW(SceneBase CurrentAP, SceneBase BeforeSceneBase, SceneBase FinishAP)
    {
        if (CurrentAP.MapPiece_Data.ID == FinishAP.MapPiece_Data.ID)
        {
            GetFastPath();
            return;
        }
        bool routeFound = false;

        SceneDirectType FirstDirectType = SceneDirectType.Down;
        SceneDirectType SecondDirectType = SceneDirectType.Down;

        // Tries the axis with the larger gap first (a tie goes to X), then the other axis toward
        // the target. E.g. current (2, 5) and target (6, 4) give XDValue -4 and YDValue 1, so
        // Right is tried first and Down second; a zero difference counts as Left or Down.
        int XDValue = CurrentAP.X - FinishAP.X;
        int YDValue = CurrentAP.Y - FinishAP.Y;
        if (System.Math.Abs(XDValue) >= System.Math.Abs(YDValue))
        {
            if (XDValue >= 0)
            {
                FirstDirectType = SceneDirectType.Left;
            }
            else
            {
                FirstDirectType = SceneDirectType.Right;
            }
            if (YDValue >= 0)
            {
                SecondDirectType = SceneDirectType.Down;
            }
            else
            {
                SecondDirectType = SceneDirectType.Up;
            }
        }
        else
        {
            if (YDValue >= 0)
            {
                FirstDirectType = SceneDirectType.Down;
            }
            else
            {
                FirstDirectType = SceneDirectType.Up;
            }
            if (XDValue >= 0)
            {
                SecondDirectType = SceneDirectType.Left;
            }
            else
            {
                SecondDirectType = SceneDirectType.Right;
            }
        }

        for (int i = 0; i < CurrentAP.AdjoinScBList.Count; i++)
        {

            if (CurrentAP.AdjoinScBList[i].sceneDirectType == FirstDirectType)
            {
                // The first neighbour in this direction decides the outcome: a refused one ends
                // this direction instead of checking further entries.
                if (!BattleSB.Contains(CurrentAP.AdjoinScBList[i].directScene) || CurrentAP.AdjoinScBList[i].directScene is Wall || CurrentAP.AdjoinScBList[i].directScene.CunrrentBox.Count > 0 || CurrentAP.AdjoinScBList[i].directScene is Pitfall || (BeforeSceneBase != null && BeforeSceneBase.ID == CurrentAP.AdjoinScBList[i].directScene.ID) || (PathList.Contains(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID)) || DeathPathList.Contains(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID))
                {
                    break;
                }
                PathList.Push(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID);
                Check(CurrentAP.AdjoinScBList[i]);
                DFSSearchPlayNEW(CurrentAP.AdjoinScBList[i].directScene, CurrentAP, FinishAP);
                // A failed subtree pops its tile and marks it dead. Once FastPathList holds any
                // route, frames stop after their first descent instead of backtracking, so a
                // search started after a route exists follows only a single greedy chain.
                if (FastPathList.Count <= 0)
                {
                    int tileID = PathList.Pop();
                    if (!DeathPathList.Contains(tileID))
                    {
                        DeathPathList.Add(tileID);
                    }
                }
                else
                {
                    routeFound = true;
                    break;
                }
            }
        }
        if (!routeFound)
        {
            for (int i = 0; i < CurrentAP.AdjoinScBList.Count; i++)
            {
                if (CurrentAP.AdjoinScBList[i].sceneDirectType == SecondDirectType)
                {
                    if (!BattleSB.Contains(CurrentAP.AdjoinScBList[i].directScene) || CurrentAP.AdjoinScBList[i].directScene is Wall || CurrentAP.AdjoinScBList[i].directScene.CunrrentBox.Count > 0 || CurrentAP.AdjoinScBList[i].directScene is Pitfall || (BeforeSceneBase != null && BeforeSceneBase.ID == CurrentAP.AdjoinScBList[i].directScene.ID) || (PathList.Contains(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID)) || DeathPathList.Contains(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID))
                    {
                        break;
                    }
                    PathList.Push(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID);
                    Check(CurrentAP.AdjoinScBList[i]);
                    DFSSearchPlayNEW(CurrentAP.AdjoinScBList[i].directScene, CurrentAP, FinishAP);
                    if (FastPathList.Count <= 0)
                    {
                        int tileID = PathList.Pop();
                        if (!DeathPathList.Contains(tileID))
                        {
                            DeathPathList.Add(tileID);
                        }
                    }
                    else
                    {
                        routeFound = true;
                        break;
                    }
                }
            }
        }
        if (!routeFound)
        {
            for (int i = 0; i < CurrentAP.AdjoinScBList.Count; i++)
            {
                // Third pass: every remaining direction, with the same refusals written out.
                if (BattleSB.Contains(CurrentAP.AdjoinScBList[i].directScene) && !(CurrentAP.AdjoinScBList[i].directScene is Wall) && CurrentAP.AdjoinScBList[i].directScene.CunrrentBox.Count <= 0 && !(CurrentAP.AdjoinScBList[i].directScene is Pitfall))
                {
                    if (BeforeSceneBase == null || BeforeSceneBase.ID != CurrentAP.AdjoinScBList[i].directScene.ID)
                    {
                        if (CurrentAP.AdjoinScBList[i].sceneDirectType != FirstDirectType && CurrentAP.AdjoinScBList[i].sceneDirectType != SecondDirectType)
                        {
                            if (!PathList.Contains(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID) && !DeathPathList.Contains(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID))
                            {
                                PathList.Push(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID);
                                Check(CurrentAP.AdjoinScBList[i]);
                                DFSSearchPlayNEW(CurrentAP.AdjoinScBList[i].directScene, CurrentAP, FinishAP);
                                if (FastPathList.Count <= 0)
                                {
                                    int tileID = PathList.Pop();
                                    if (!DeathPathList.Contains(tileID))
                                    {
                                        DeathPathList.Add(tileID);
                                    }
                                }
                                else
                                {
                                    routeFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    //DB每个敌人都有开始探索的优先级,玩家在左，从左开始寻找左，玩家在下，从下寻找
    private void DFSSearchPlayFirst(SceneDirectType sceneDirectType, SceneBase CurrentAP, SceneBase BeforeSceneBase, SceneBase FinishAP)
        {
            // Forces the first step in one direction and runs DFSSearchPlayNEW from that
            // neighbour. For this first tile it ignores DeathPathList, and on failure it pops the
            // tile without marking it dead.
            for (int i = 0; i < CurrentAP.AdjoinScBList.Count; i++)
            {
                if (CurrentAP.AdjoinScBList[i].sceneDirectType == sceneDirectType)
                {
                    if (!BattleSB.Contains(CurrentAP.AdjoinScBList[i].directScene) || CurrentAP.AdjoinScBList[i].directScene is Wall || CurrentAP.AdjoinScBList[i].directScene.CunrrentBox.Count > 0 || CurrentAP.AdjoinScBList[i].directScene is Pitfall || (BeforeSceneBase != null && BeforeSceneBase.ID == CurrentAP.AdjoinScBList[i].directScene.ID) || (PathList.Contains(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID)))
                    {
                        break;
                    }
                    PathList.Push(CurrentAP.AdjoinScBList[i].directScene.MapPiece_Data.ID);
                    Check(CurrentAP.AdjoinScBList[i]);
                    DFSSearchPlayNEW(CurrentAP.AdjoinScBList[i].directScene, CurrentAP, FinishAP);
                    if (FastPathList.Count <= 0)
                    {
                        PathList.Pop();
                    }

                }
            }
        }

    /// <summary>
    /// 获得最短路线
    /// </summary>
    private void GetFastPath()
    {
        // Stores PathList when there is no route yet or when PathList is strictly shorter. Popping
        // through a temporary stack reverses the order twice, so pushes A, B, C become the list A,
        // B, C. Storing drains PathList; an equal or longer branch leaves both unchanged.
        if (FastPathList.Count > 0)
        {
            if (PathList.Count < FastPathList.Count)
            {
                FastPathList.Clear();
                Stack<int> ts_FastPath = new Stack<int>();
                while (PathList.Count > 0)
                {
                    ts_FastPath.Push(PathList.Pop());
                }
                while (ts_FastPath.Count > 0)
                {
                    FastPathList.Add(ts_FastPath.Pop());
                }
            }
        }
        else
        {
            Stack<int> ts_FastPath = new Stack<int>();
            while (PathList.Count > 0)
            {
                ts_FastPath.Push(PathList.Pop());
            }
            while (ts_FastPath.Count > 0)
            {
                FastPathList.Add(ts_FastPath.Pop());
            }
        }
    }
    /// <summary>
    /// Flood-fills from the enemy's tile, then refills SB with only the reached tiles. The tint
    /// depends on the aIState field: one colour in Search and another in any other state.
    /// </summary>
    private void AISearchMap(List<SceneBase> SB)
    {
        SearchList.Clear();
        /*探索玩家*/
        DFSSearchPlayForDetailedSerachNEW(m_EnemyBase.m_CurrentMP, null, SB);
        SB.Clear();
        if (SearchList.Count > 0)
        {
            for (int i = 0; i < SearchList.Count; i++)
            {
                SceneBase sb = Singletone<LevelManager>.Instance.SBDic[SearchList[i]];
                if (aIState == AIState.Search)
                {
                    sb.SwitchColor(new Color(0, 255, 255));
                }
                else
                {
                    sb.SwitchColor(new Color(255, 0, 0));
                }
                SB.Add(sb);
            }
        }
    }
    /// <summary>
    /// Visits each neighbour that is in SB, is neither a wall nor a pitfall and holds no box. The
    /// SearchList check stops revisits, so each tile is added once, and tiles reachable only
    /// through a box are left out of the range.
    /// </summary>
    private void DFSSearchPlayForDetailedSerachNEW(SceneBase CurrentAP, SceneBase BeforeSceneBase, List<SceneBase> SB)
    {
        for (int i = 0; i < CurrentAP.AdjoinScBList.Count; i++)
        {
            if (!(CurrentAP.AdjoinScBList[i].directScene is Wall) && !(CurrentAP.AdjoinScBList[i].directScene is Pitfall) && CurrentAP.AdjoinScBList[i].directScene.CunrrentBox.Count <= 0)
            {
                if (SB.Contains(CurrentAP.AdjoinScBList[i].directScene))
                {
                    if (BeforeSceneBase == null || CurrentAP.AdjoinScBList[i].directScene.ID != BeforeSceneBase.ID)
                    {
                        if (!SearchList.Contains(CurrentAP.AdjoinScBList[i].directScene.ID))
                        {
                            SearchList.Add(CurrentAP.AdjoinScBList[i].directScene.ID);
                            DFSSearchPlayForDetailedSerachNEW(CurrentAP.AdjoinScBList[i].directScene, CurrentAP.AdjoinScBList[i].directScene, SB);
                        }
                    }
                }

            }
        }
    }



    /// <summary>
    /// Only Type 2 enemies are affected. false clears the tint of the whole route; true paints from
    /// Step - 1, where the last move ended, to the end of the route, and the i &gt;= 0 check covers
    /// Step 0.
    /// </summary>
    private void Type2LockShow(bool isShwo)
    {
        if (m_EnemyAI_Data.Type == 2)
        {
            if (isShwo)
            {
                for (int i = Step-1; i < LockPlayPath.Count; i++)
                {
                    if (i >= 0)
                    {
                        LockPlayPath[i].SwitchColor(new Color(255, 0, 0));
                    }
                }
            }
            else
            {
                for (int i = 0; i < LockPlayPath.Count; i++)
                {
                    LockPlayPath[i].SwitchColor(new Color(255, 255, 255, 0f));
                }
            }
        }
    }

    /// <summary>
    /// Replaces each route entry with the SBDic value under the same key, so the list holds the
    /// objects currently registered for those IDs.
    /// </summary>
    private void RefresLockPlayPath()
    {
        if (LockPlayPath.Count > 0)
        {
            foreach (var item in Singletone<LevelManager>.Instance.SBDic)
            {
                for (int i = 0; i < LockPlayPath.Count; i++)
                {
                    if (LockPlayPath[i].ID == item.Key)
                    {
                        LockPlayPath[i] = item.Value;
                    }
                }
            }
        }
    }
    private void Check(DirectScene DirectScene)
    {
    }

    //为了实时更换方向
    private int BeforeX = 0;
    /// <summary>
    /// Coordinates of the previous waypoint. EnemyDirect compares the next waypoint against them
    /// and then overwrites them, so each call measures a single step.
    /// </summary>
    private int BeforeY = 0;
    /// <summary>
    /// An X difference is checked before Y, so horizontal movement decides the facing. No change
    /// plays the forward idle animation and returns None.
    /// </summary>
    private MoveDirect EnemyDirect(int X, int Y)
    {
        if (X > BeforeX)
        {
            m_EnemyBase.EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.RightMove);
            BeforeX = X; BeforeY = Y;
            return MoveDirect.Right;
        }
        else if (X < BeforeX)
        {
            m_EnemyBase.EnemyRoleAnimation.PlayMeshRendererAnimation (RoleAnimationStateType.LeftMove);
            BeforeX = X; BeforeY = Y;
            return MoveDirect.Left;
        }
        else if (Y > BeforeY)
        {
            m_EnemyBase.EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.UpMove);
            BeforeX = X; BeforeY = Y;
            return MoveDirect.Up;
        }
        else if (Y < BeforeY)
        {
            m_EnemyBase.EnemyRoleAnimation.PlayMeshRendererAnimation(RoleAnimationStateType.DownMove);
            BeforeX = X; BeforeY = Y;
            return MoveDirect.Down;
        }
        else
        {
            m_EnemyBase.EnemyRoleAnimation.PlayAnimation(RoleAnimationStateType.ForwardIdle);
            BeforeX = X; BeforeY = Y;
            return MoveDirect.None;
        }

    }
}
