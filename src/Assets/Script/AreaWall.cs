/*
 * Each AreaWall is in a static list from Awake until OnDestroy, so AreaWallEnable can show or hide
 * every wall at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 區域的牆：戰鬥中擋住角色，移動到下一個區域時關閉
/// </summary>
public class AreaWall : MonoBehaviour
{
	private static List<AreaWall> walls = new List<AreaWall>();

	void Awake()
	{
		walls.Add(this);
	}

	void OnDestroy()
	{
		walls.Remove(this);
	}

	public static void AreaWallEnable(bool enable)
	{
		foreach (AreaWall wall in walls)
		{
			wall.gameObject.SetActive(enable);
		}
	}
}
