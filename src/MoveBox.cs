/*
 * A pushable box. Each push rebuilds, from the level's tile dictionary, four lists of the tiles
 * next to the box's target tile, one per direction, then walks the chosen list. A Wall or a tile
 * already holding a box blocks the push; Land, UnLand and FinMap take over the box's tile
 * registration, and a Pitfall swallows the box. Work to run after the slide animation is collected
 * in CompleteAction. BoxMove counts a step and animates only if the target tile changed. IsMove
 * stays set until that animation completes, so pushes made in the meantime are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Game.StaticData.GameDefine;

public class MoveBox : BoxBase
{
    /// <summary>
    /// Each list holds only tiles exactly one step away, so a push moves the box at most one tile.
    /// </summary>
    private List<SceneBase> Up_Can_Move_SceneList = new List<SceneBase>();
    private List<SceneBase> Down_Can_Move_SceneList = new List<SceneBase>();
    private List<SceneBase> Left_Can_Move_SceneList = new List<SceneBase>();
    private List<SceneBase> Right_Can_Move_SceneList = new List<SceneBase>();

    /// <summary>
    /// Box的实例化
    /// </summary>
    public override void Init(LevelConfig_Data leveConfig_Data)
    {

        Box = UnityEngine.Object.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefabs(ResourcePath.Box)) as GameObject;
        // Special stages always use the box_4 skin; other stages use the skin for their map type.
        if (!Singletone<StageManager>.Instance.CureentStage.IsSpecial)
        {
            
            Box.GetComponent<SpriteRenderer>().sprite =
           Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "box_" + Singletone<StageManager>.Instance.CureentStage.stage_Data.MapType);
        }
        else
        {
            Box.GetComponent<SpriteRenderer>().sprite =
           Singletone<ResourceLoadManager>.Instance.ResourceLoadLand(ResourcePath.StageLand, "box_4");
        }
        Singletone<LevelManager>.Instance.MoveFix(Box.transform, leveConfig_Data.PositionX, leveConfig_Data.PositionY, -3);
        will_X = Current_X = leveConfig_Data.PositionX;
        will_Y = Current_Y = leveConfig_Data.PositionY;
        // Builds the neighbour lists now, before the box is registered on its tile.
        MapCheck();
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            if (will_X == item.Value.X && will_Y == item.Value.Y)
            {
                item.Value.AddBox(this);
            }
        }
        boxType = 1;
    }


    /// <summary>
    /// Box执行移动
    /// 用一个参数判断Box该往哪边移动和移动时的判定
    /// </summary>
    /// <returns>bool類型:如果成功祵傳回 true 不成功傳回 false</returns>
    private bool ExcuteBoxMove(List<SceneBase> moveDirectList)
    {
        #region 一般End
       
        // This sound plays on every push, including one that ends blocked.
        Singletone<AudioManager>.Instance.PlaySound(AudioType.HitBox);
        for (int i = 0; i < moveDirectList.Count; i++)
        {

            //遇到了箱子为止就返回
            if (moveDirectList[i].CunrrentBox.Count>0||moveDirectList[i] is Wall)
            {
                break;
            }

            // Removes the box from the tile at its target, which is its current tile on the first
            // pass. A box that drops into a Pitfall therefore ends up registered on no tile.
            ClaerBox();
            //判断到前方的是Land
            if (moveDirectList[i] is Land)
            {
                will_X = moveDirectList[i].X;
                will_Y = moveDirectList[i].Y;
                if (i > 0)
                {
                    // With i above 0, the box leaves the tile it entered on the previous pass.
                    moveDirectList[i - 1].RemvoeBox(this);
                }
                moveDirectList[i].AddBox(this);
                Singletone<LevelManager>.Instance.ExcuteEnemyAI(true, this);
                CompleteAction += () => { };
                
                // Land does not stop the slide; the loop moves on to the next listed tile.
                continue;
            }

            //判断到前方的是Pitfall
            else if (moveDirectList[i] is Pitfall)
            {
                will_X = moveDirectList[i].X;
                will_Y = moveDirectList[i].Y;
                // Copied to a local so the callback keeps this tile after the loop moves on.
                SceneBase sceneBase = moveDirectList[i];
                // Runs after the animation: the box is destroyed, the pit becomes Land, the box
                // leaves the level list and enemy AI runs without a box.
                CompleteAction += () => {
                    GameObject.Destroy(Box);
                    Singletone<LevelManager>.Instance.ChangeMap<Land>(sceneBase);
                    Singletone<LevelManager>.Instance.boxBaseList.Remove(this);
                    Singletone<LevelManager>.Instance.ExcuteEnemyAI(false,null);
                
                };
                
                break;
            }
            else if (moveDirectList[i] is UnLand)
            {
                will_X = moveDirectList[i].X;
                will_Y = moveDirectList[i].Y;
                if (i > 0)
                {
                    moveDirectList[i - 1].RemvoeBox(this);
                }
                moveDirectList[i].AddBox(this);
                Singletone<LevelManager>.Instance.ExcuteEnemyAI(true, this);
                CompleteAction += () => { };
                // UnLand takes the box and ends the slide.
                break;
            }
            else if (moveDirectList[i] is FinMap)
            {
                will_X = moveDirectList[i].X;
                will_Y = moveDirectList[i].Y;
                if (i > 0)
                {
                    moveDirectList[i - 1].RemvoeBox(this);
                }
                moveDirectList[i].AddBox(this);
                Singletone<LevelManager>.Instance.ExcuteEnemyAI(true,this);
                CompleteAction += () => { };
            }
        }
        #endregion

        // Example: a box at (2,3) pushed right onto Land at (3,3) ends with will_X 3, so the push
        // succeeds. If it is blocked at once, will_X stays 2 and the push fails.
        if (Current_X == will_X && Current_Y == will_Y)
        {
            //无法移动
            return false;
        }
        else
        {
            //可移动
            return true;
        }
    }

    /// <summary>
    /// Rebuilt on each push and passed to the move animation as its completion callback.
    /// </summary>
    private System.Action CompleteAction;

    public void BoxMove(MoveDirect moveDirect)
    {
        if (!IsMove)
        {
            
            IsMove =true;
            bool moved = false;
            // Called while idle, when the target equals the current tile, so the lists start from
            // where the box stands.
            MapCheck();
            // Cleared so callbacks from an earlier push are not run again.
            CompleteAction = null;
            switch (moveDirect)
            {
                case MoveDirect.Up:moved = ExcuteBoxMove(Up_Can_Move_SceneList);break;
                case MoveDirect.Down: moved = ExcuteBoxMove(Down_Can_Move_SceneList); break;
                case MoveDirect.Left: moved = ExcuteBoxMove(Left_Can_Move_SceneList); break;
                // Any other direction leaves the result false and takes the blocked path.
                case MoveDirect.Right: moved = ExcuteBoxMove(Right_Can_Move_SceneList); break;
            }
            // Added last, so IsMove clears only after any pitfall cleanup.
            CompleteAction += () =>
            {
                IsMove = false;
            };
            if (moved)
            {
                Singletone<AudioManager>.Instance.PlaySound(AudioType.BoxMove);
                // The current tile changes before the animation starts, so game logic sees the new
                // position at once.
                Current_X = will_X;
                Current_Y = will_Y;
                Singletone<LevelManager>.Instance.PlayerStep += 1;
                Singletone<LevelManager>.Instance.MoveFixAndAnimatior(Box.transform, will_X, will_Y, -5, 0.3f, CompleteAction);
            }
            else
            {
                // A blocked push skips the step count and the animation and releases IsMove at
                // once.
                Singletone<LevelManager>.Instance.ExcuteEnemyAI(false, null);
                Singletone<AudioManager>.Instance.PlaySound(AudioType.NoBoxMove);
                CompleteAction = null;
                IsMove = false;
            }
        }
    }


    private void MapCheck()
    {

        ClearCanMoveSceneList();
        foreach (var ite in Singletone<LevelManager>.Instance.SBDic)
        {
            // The else-if chain puts each tile in at most one list. Example: for a box at (2,3),
            // tile (3,3) goes to Right, (1,3) to Left, (2,4) to Up and (2,2) to Down.
            if (will_X + 1 == ite.Value.X && will_Y == ite.Value.Y)
            {
                Right_Can_Move_SceneList.Add(ite.Value);
            }
            else if (will_X - 1 == ite.Value.X && will_Y == ite.Value.Y)
            {
                Left_Can_Move_SceneList.Add(ite.Value);
            }
            else if (will_X == ite.Value.X && will_Y + 1 == ite.Value.Y)
            {
                Up_Can_Move_SceneList.Add(ite.Value);
            }
            else if (will_X == ite.Value.X && will_Y - 1 == ite.Value.Y)
            {
                Down_Can_Move_SceneList.Add(ite.Value);
            }
        }


        // Orders each list away from the box: ascending Y for up and ascending X for right,
        // descending for down and left.
        FixArray(MoveDirect.Up);
        FixArray(MoveDirect.Down);
        FixArray(MoveDirect.Left);
        FixArray(MoveDirect.Right);
    }

    /// <summary>
    /// 清除当前地块上的Box
    /// </summary>
    void ClaerBox()
    {
        foreach (var item in Singletone<LevelManager>.Instance.SBDic)
        {
            // Unregisters this box from every tile at its target coordinates.
            if (will_X == item.Value.X && will_Y == item.Value.Y)
            {
                item.Value.RemvoeBox(this);

            }
        }
    }

    void ClearCanMoveSceneList()
    {
        Up_Can_Move_SceneList.Clear();
        Down_Can_Move_SceneList.Clear();
        Right_Can_Move_SceneList.Clear();
        Left_Can_Move_SceneList.Clear();
    }

    private void FixArray(MoveDirect moveDirect)
    {
        switch (moveDirect)
        {
            case MoveDirect.Up:
                Up_Can_Move_SceneList = Up_Can_Move_SceneList.OrderBy(p => p.Y).ToList();
                break;
            case MoveDirect.Down:
                Down_Can_Move_SceneList = Down_Can_Move_SceneList.OrderByDescending(p => p.Y).ThenByDescending(p => p.Y).ToList();
                break;
            case MoveDirect.Left:
                Left_Can_Move_SceneList = Left_Can_Move_SceneList.OrderByDescending(p => p.X).ThenByDescending(p => p.X).ToList();
                break;
            case MoveDirect.Right:
                Right_Can_Move_SceneList = Right_Can_Move_SceneList.OrderBy(p => p.X).ThenBy(p => p.X).ToList();
                break;
        }
    }
}
