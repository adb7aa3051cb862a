/*
 * Draws a debug IMGUI window. It shows achievement progress, monster and money totals, and, for
 * each of eight equipment categories, a collected/total count with buttons to list that category's
 * keys or collect them all. The body runs on every GUI event and rebuilds its lookup arrays from
 * the shared static lists each time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// GM選單的成就視窗：成就、擊倒怪物、賺得金錢，與各類裝備的收集(收集全部為成就條件)
/// </summary>
public class GMEquipCollectionInfo : MonoBehaviour
{
	private static readonly string[] categoryNames = { "Weapon", "Armor", "Gloves", "Decoration",
		"PatchWeapon", "PatchArmor", "PatchGloves", "PatchDecoration" };

	/// <summary>展開清單的裝備類別，-1為不展開</summary>
	private int intShowingCategory = -1;
	private Vector2 scrollPosition = Vector2.zero;

	public void MainWindowFunc(int windowID)
	{
		List<AchievementData> achievements = AchievementManager.playerAchievement;
		// Shows the earned count over AchievementLoader.DataCount; a null list counts as 0.
		GUILayout.Box("Achievement : " + (achievements != null ? achievements.Count : 0) + " / " + AchievementLoader.DataCount);
		if (achievements != null && achievements.Count > 0)
		{
			string achievementIDs = string.Empty;
			for (int i = 0; i < achievements.Count; i++)
			{
				// The IDs are joined with a trailing space, for example "3 7 12 ".
				achievementIDs += achievements[i].intID + " ";
			}
			GUILayout.Label(achievementIDs);
		}
		GUILayout.Box("Defeated Monster : " + AchievementManager.TotalMonsterNum + "   Earned Money : " + AchievementManager.earnedMoneyInGame);

		// collected, keys and categoryNames are matched by index, so all three must keep the same
		// category order.
		List<int>[] collected = { AchievementManager.weapon, AchievementManager.armor, AchievementManager.gloves, AchievementManager.decoration,
			AchievementManager.patchweapon, AchievementManager.patcharmor, AchievementManager.patchgloves, AchievementManager.patchdecoration };
		int[][] keys = { EquipmentTable.weaponKeys, EquipmentTable.armorKeys, EquipmentTable.glovesKeys, EquipmentTable.decorationKeys,
			EquipmentTable.patchweaponKeys, EquipmentTable.patcharmorKeys, EquipmentTable.patchglovesKeys, EquipmentTable.patchdecorationKeys };

		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		{
			for (int i = 0; i < categoryNames.Length; i++)
			{
				GUILayout.BeginHorizontal();
				{
					// Null lists count as 0, giving for example "Armor : 3 / 12" for 3 collected
					// out of 12 keys.
					GUILayout.Box(categoryNames[i] + " : " + (collected[i] != null ? collected[i].Count : 0) + " / " + (keys[i] != null ? keys[i].Length : 0));
					if (GUILayout.Button("List " + categoryNames[i]))
					{
						// Pressing List on the open category closes it; pressing it on another
						// category switches to that one.
						intShowingCategory = (intShowingCategory == i) ? -1 : i;
					}
					if (GUILayout.Button("Collect " + categoryNames[i]) && keys[i] != null)
					{
						// 收集該類所有裝備(同拿到裝備時的成就檢查)
						for (int j = 0; j < keys[i].Length; j++)
						{
							AchievementManager.AddEquipCheck(keys[i][j]);
						}
					}
				}
				GUILayout.EndHorizontal();

				if (intShowingCategory == i && keys[i] != null)
				{
					for (int j = 0; j < keys[i].Length; j++)
					{
						bool booGot = collected[i] != null && collected[i].Contains(keys[i][j]);
						GUILayout.Label(keys[i][j] + (booGot ? " : Got" : " : -"));
					}
				}
			}
		}
		GUILayout.EndScrollView();
	}
}
