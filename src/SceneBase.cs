/*
 * Base for every grid tile. It holds the tile's position, ID, spawned GameObject and the boxes on
 * it, plus virtual hooks that subclasses override for box and player contact. Subclasses create
 * MPobj in InitObj and then call InitPosition, which needs both MapPiece_Data and MPobj set
 * beforehand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneBase
{
	public bool IsFull;

	public GameObject MPobj;

	public SpriteRenderer Map_SpriteRenderer;

	public MapPiece_Data MapPiece_Data;

	public int X;

	public int Y;

	public int ID;

	public List<DirectScene> AdjoinScBList = new List<DirectScene>();

	/// <summary>
	/// Boxes currently on this tile, kept up to date by AddBox and RemvoeBox.
	/// </summary>
	public List<BoxBase> CunrrentBox = new List<BoxBase>();

	public virtual void BoxImpact()
	{
	}

	public virtual void LevaeBoxImpact()
	{
	}

	public virtual void LevaePlayerImpact()
	{
	}

	public virtual void PlayerImpact()
	{
	}

	public virtual void InitObj(Transform levelRoot)
	{
		InitPosition(levelRoot);
	}

	protected void InitPosition(Transform levelRoot)
	{
		X = MapPiece_Data.PositionX;
		Y = MapPiece_Data.PositionY;
		ID = MapPiece_Data.ID;
		// Appends the coordinates and ID to the instance name. For example, X 2, Y 3 and ID 7 add
		// "(2,3)ID:7".
		MPobj.name += "(" + X + "," + Y + ")ID:" + MapPiece_Data.ID;
		Transform rangeCell = MPobj.transform.Find("RangeCell");
		if (rangeCell != null)
		{
			Map_SpriteRenderer = rangeCell.GetComponent<SpriteRenderer>();
			// An alpha of 0 hides the RangeCell overlay until SwitchColor is called with a visible
			// colour.
			SwitchColor(new Color(255f, 255f, 255f, 0f));
		}
		// The tile is placed at depth 0, while the player uses -6 and -7, so the tiles sit at a
		// different depth.
		Singletone<LevelManager>.Instance.MoveFix(MPobj.transform, X, Y, 0);
	}

	/// <summary>
	/// Replaces MapPiece_Data with a fresh copy of the argument's fields, so later edits to the
	/// argument do not reach this tile. X and Y are left unchanged.
	/// </summary>
	public void ChangeMapValue(MapPiece_Data mapPiece_Data)
	{
		ID = mapPiece_Data.ID;
		MapPiece_Data = new MapPiece_Data();
		MapPiece_Data.ID = mapPiece_Data.ID;
		MapPiece_Data.LandPiece = mapPiece_Data.LandPiece;
		MapPiece_Data.PositionX = mapPiece_Data.PositionX;
		MapPiece_Data.PositionY = mapPiece_Data.PositionY;
	}

	public void Rlease()
	{
		UnityEngine.Object.Destroy(MPobj);
	}

	public void AddBox(BoxBase bb)
	{
		CunrrentBox.Add(bb);
		// Only a MoveBox arriving on a goal tile triggers the goal check.
		if (this is FinMap && bb is MoveBox)
		{
			(this as FinMap).BoxImpact();
		}
	}

	public void RemvoeBox(BoxBase bb)
	{
		if (CunrrentBox.Contains(bb))
		{
			CunrrentBox.Remove(bb);
		}
		// The goal's leave hook fires even if the box was not in the list.
		if (this is FinMap && bb is MoveBox)
		{
			(this as FinMap).LevaeBoxImpact();
		}
	}

	public void SwitchColor(Color color)
	{
		try
		{
			// Tiles without a RangeCell child have no renderer, so colour changes have no effect
			// on them.
			if (Map_SpriteRenderer != null)
			{
				Map_SpriteRenderer.color = new Color(color.r, color.g, color.b, color.a);
			}
		}
		catch (Exception ex)
		{
			Log.E(ex.Source);
		}
	}
}
