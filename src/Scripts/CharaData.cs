/*
 * Shared static character data: job and GUI string enums, physics layers and masks, legion/enemy
 * tables, tuning constants, and the local player's live PCControl list with healer-slot
 * bookkeeping. RemoveCharaControl shrinks that list and renumbers ChaID, heal slots and
 * ControlsPreNum. It then refreshes GUI, pings the current area's parent, and declares a loss when
 * no characters remain. The enemy queries map type codes to ChaRoot groups: -1 to ChaRoot[4], 0 to
 * ChaRoot[0], 4 to ChaRoot[5]; code 1 and unknown codes add nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChaData {
	/// <summary>
	/// Implicit values run Knight 0 through Monster 11, with Max 12 as the count, so reordering
	/// members changes every later value.
	/// </summary>
	public enum Job{
		Knight = 0,
		Thief,
		Archer,
		Magician,
		Priest,
		
		Dog,
		Paladin,
		Princess,
		MagicSword,
		Gunner,
		
		NPC,
		Monster,
		Max
	};
	/// <summary>GUIHeroRevive.HeroReviveString的文字編號</summary>
	public enum StringType{
		BuyContinueToConnect = 0,
		CostString = 2,
		Continue = 3,
		BornPoint = 4,
		ItemMallFailure = 5,
		LackCoupon = 6,
		CostString2 = 7,
		BuyContinueToConnect_Picture = 8,
		Coupon = 9,
	};
	public const int MonsterLayer = 25;
	public const int PCColliderLayer = 26;
	public const int MonsterColliderLayer = 29;
	public const int AreaWallLayer = 27;
	public const int AreaColliderLayer = 28;
	/// <summary>
	/// One layer per player ID, indexed 0..3.
	/// </summary>
	public static int[] PlayersLayer = {21, 22, 23, 24};
	/// <summary>
	/// Computed once by the static initializer, so it uses PlayerData.playerID at first use of
	/// ChaData. With playerID 1 it sets bits 22, 25 and 28; a playerID outside 0..3 makes
	/// initialization fail.
	/// </summary>
	public static int ChaLayerPlusGround = 1<<PlayersLayer[PlayerData.playerID] | 1<<MonsterLayer | 1<<AreaColliderLayer;
	public static int EnemyPlusGround = 1<<MonsterLayer | 1<<AreaColliderLayer;
	/// <summary>
	/// Legion tables are {legion, collider layer}; the AI classes read [0] as legion and [1] as
	/// layer.
	/// </summary>
	public static int[] MonsterLegionData = {-1, MonsterColliderLayer};
	/// <summary>
	/// Enemy lists hold legion codes: MonsterEnemys holds the player legion 0 and NPC legion 4, and
	/// PlayerEnemys holds the monster legion -1.
	/// </summary>
	public static int[] MonsterEnemys = {0,4};
	public static int[] PlayerLegionData = {0, PCColliderLayer};
	public static int[] PlayerEnemys = {-1};
	public static int[] NPCLegionData = {4, PCColliderLayer};
	public const int charasMax = 4;
	public const int charasMaxSkill = 3;
	public const string dummyPlayerName = "DummyPlayer";
	public const string selectGreenName = "SelectGreen";
	public const string selectRedName = "SelectRed";
	public const string shadowName = "Shadow";
	public const string colldierName = "Collider";
	public const float charaMovingMaxStuckTime = 0.05f;
	public const float charaMovingMinPercent = -0.7f;
	public const float charaHitEffectShowTimeOff = -0.08f;
	public const float charaFireBallMovingSpeed = 1800f;
	public const float charaShotMovingSpeed = 2000f;
	public const float charaPushBackTime = 0.2f;
	public const float charaWallsSpring = 0.1f;
	public const float charaHPBarYOffset = 0.8f;
	public const float charaSpeedOffset = 80f;
	public static string rootCharaName = "Players";
	public static Transform[] ChaRoot;
	/// <summary>
	/// Entries are charaControls indices; RemoveCharaControl marks a removed one with -1 and shifts
	/// the rest.
	/// </summary>
	public static int[] ControlsPreNum = new int[0];
	public static PCControl[] charaControls = new PCControl[0];
	/// <summary>
	/// Two healer slots: HealChasNum[k] is the healer's index in charaControls, HealChasTarget[k]
	/// is its target's index, and -1 means empty.
	/// </summary>
	public static int[] HealChasTarget = new int[2];
	public static int[] HealChasNum = new int[2];
	
	public static bool IsPlayerEnemy(int type){
		for(int i = 0; i < PlayerEnemys.Length; i++){
			if(PlayerEnemys[i] == type) return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only the first slot holding this healer is updated; if no slot holds it, nothing happens.
	/// </summary>
	public static void SetHealChaTarget(int healCha, int tar){
		for(int i = 0; i < HealChasNum.Length; i++){
			if(HealChasNum[i] == healCha){
				HealChasTarget[i] = tar;
				GUINormalIcons.SetHealIcon(i);
				return;
			}
		}
	}
	
	/// <summary>
	/// tar must appear in charaControls exactly once, and its index must appear in ControlsPreNum.
	/// Otherwise the one-shorter temp array or the search loop runs past its end.
	/// </summary>
	public static void RemoveCharaControl(CharaControl tar){
		PCControl[] temp = new PCControl[charaControls.Length - 1];
		int count = 0;
		for(int i = 0; i < charaControls.Length; i++){
			if(charaControls[i] != tar){
				temp[count] = charaControls[i];
				// Survivors are renumbered, so ChaID always equals the position in the new array.
				temp[count].ChaID = count;
				count++;
			}else{
				if(tar.job == Job.Priest){
					for(int j = 0; j < HealChasNum.Length; j++){
						if(HealChasNum[j] == i){
							HealChasNum[j] = -1;
							HealChasTarget[j] = -1;
						}
					}
				}
				// Indices above the removed one shift down and references to it become -1.
				// Removing 1 with Num {2,0} and Target {3,1} yields Num {1,0} and Target {2,-1}.
				for(int j = 0; j < HealChasNum.Length; j++){
					if(HealChasNum[j] > i){
						HealChasNum[j]--;
					}else if(HealChasNum[j] == i){
						HealChasNum[j] = -1;
						HealChasTarget[j] = -1;
					}
					
					if(HealChasTarget[j] > i){
						HealChasTarget[j]--;
					}else if(HealChasTarget[j] == i){
						HealChasTarget[j] = -1;
					}
				}
				// count1 stops one past the match. For example, {0,1,2,3} with 1 removed becomes
				// {0,-1,1,2}.
				int count1 = 0;
				while(ControlsPreNum[count1++] != i){
				}
				ControlsPreNum[count1-1] = -1;
				for(int j = count1; j < ControlsPreNum.Length; j++){
					ControlsPreNum[j]--;
				}
			}
		}
		charaControls = temp;
		ButtonSelectAll.SetButtonsIcon();
		if(GUISkill.Tar == tar)	GUICamera.DisableGUI(2);
		else GUISkill.SetTeamIcon();
		GUINormalIcons.SetIcon();
		GUINormalIcons.SetIcon(true);
		// Reaches every component on the current area's parent, with no error if none handles it.
		MapData.Areas[StateControl.AreaNow].parent.
		SendMessage("ConditionTrigger",SendMessageOptions.DontRequireReceiver);
		if(temp.Length <= 0){
			StateControl.PlayerisLose(PlayerData.playerID);
		}
	}
	
	/// <summary>
	/// Collects every child Transform of the mapped groups without filtering; a code repeated in
	/// enemyType adds its group twice.
	/// </summary>
	public static Transform[] GetEnemys(int[] enemyType){
		List<Transform> controlTF = new List<Transform>();
		for(int i = 0; i < enemyType.Length; i++){
			switch(enemyType[i]){
				case -1:
				foreach(Transform trans in ChaRoot[4]){
					controlTF.Add(trans);
				}
				break;
				case 0:
				// enemyType[i] is 0 in this branch, so this reads ChaRoot[0].
				foreach(Transform trans in ChaRoot[enemyType[i]]){
					controlTF.Add(trans);
				}
				break;
				case 4:
				foreach(Transform trans in ChaRoot[5]){
					controlTF.Add(trans);
				}
				break;
				case 1:
				break;
			}
		}
		return controlTF.ToArray();
	}
	
	/// <summary>
	/// Same mapping as GetEnemys, returning the children's GameObjects.
	/// </summary>
	public static GameObject[] GetEnemysGameObjects(int[] enemyType){
		List<GameObject> controlTF = new List<GameObject>();
		for(int i = 0; i < enemyType.Length; i++){
			switch(enemyType[i]){
				case -1:
				foreach(Transform trans in ChaRoot[4]){
					controlTF.Add(trans.gameObject);
				}
				break;
				case 0:
				foreach(Transform trans in ChaRoot[enemyType[i]]){
					controlTF.Add(trans.gameObject);
				}
				break;
				case 4:
				foreach(Transform trans in ChaRoot[5]){
					controlTF.Add(trans.gameObject);
				}
				break;
				case 1:
				break;
			}
		}
		return controlTF.ToArray();
	}
	
	/// <summary>
	/// One static buffer is cleared on each call; ToArray returns a copy, so earlier results are
	/// not changed by later calls.
	/// </summary>
	public static List<CharaControl> tempEnemyList = new List<CharaControl>();
	public static CharaControl[] GetEnemyControls(int[] enemyType){
		tempEnemyList.Clear();
		CharaControl temp = null;
		for(int i = 0; i < enemyType.Length; i++){
			switch(enemyType[i]){
				case -1:
				for(int j = 0; j < ChaRoot[4].childCount; j++){
					temp = ChaRoot[4].GetChild(j).GetComponent<CharaControl>();
					// Only children that have a CharaControl and are controllable are kept.
					if(temp != null && temp.isControlable) tempEnemyList.Add(temp);
					temp = null;
				}
				break;
				case 0:
				for(int j = 0; j < ChaRoot[enemyType[i]].childCount; j++){
					temp = ChaRoot[enemyType[i]].GetChild(j).GetComponent<CharaControl>();
					if(temp != null && temp.isControlable) tempEnemyList.Add(temp);
					temp = null;
				}
				break;
				case 4:
				for(int j = 0; j < ChaRoot[5].childCount; j++){
					temp = ChaRoot[5].GetChild(j).GetComponent<CharaControl>();
					if(temp != null && temp.isControlable) tempEnemyList.Add(temp);
					temp = null;
				}
				break;
				case 1:
				break;
			}
		}
		return tempEnemyList.ToArray();
	}
	
}
