/*
 * Holds one InitMap method, whose body is empty.
 */
using UnityEngine;

public class MapBox
{
	public void InitMap()
	{
	}
}
