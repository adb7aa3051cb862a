/*
 * Builds the reward list after a stage is won. It adds one cash item worth the stage's clear
 * money, then one drop-box roll per entry of the chosen ID array, and appends each result to
 * StateControl.Treasures at StateControl.TreasureCount. The bonus array is used when
 * BetterTreasureByNoneDead is set and ChaData.charaControls has as many entries as
 * PlayerData.GetTeamPCsID(). Both the parameterless PlayerIsWin and the roll loop apply this same
 * test. Each appended item shows effect 37 at an offset from the current area's position.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ClearTreasure : MonoBehaviour {
	
	public bool BetterTreasureByNoneDead;
	
	public int[] TreasureID = new int[3];
	public int[] BetterTreasureID = new int[3];
	
	/// <summary>
	/// These are offsets from the area position, with one layout for each total item count. Slot 0
	/// holds the cash item and slot i+1 holds the i-th treasure.
	/// </summary>
	Vector3[] TreasurePos1 = new Vector3[] { new Vector3(0f, 0f, 2f) };
	Vector3[] TreasurePos2 = new Vector3[] { new Vector3(-2f, 0f, 2f), new Vector3(2f, 0f, 2f)};
	Vector3[] TreasurePos3 = new Vector3[] { new Vector3(-3.5f, 0f, 2f), new Vector3(0f, 0f, 2f), new Vector3(3.5f, 0f, 2f) };
	
	
	public void PlayerIsWin() {
		if (this.BetterTreasureByNoneDead && ChaData.charaControls.Length == PlayerData.GetTeamPCsID().Length) {
			PlayerIsWin(this.BetterTreasureID.Length);
		} else {
			PlayerIsWin(this.TreasureID.Length);
		}
	}
	
	public void PlayerIsWin(int Treasures) {
		DropItem cashItem             = new DropItem();
		cashItem.iconID               = 4;
		cashItem.totalProb            = 100f;
		cashItem.nothingProb          = 0f;
		cashItem.itemDataArray        = new DropItemData[1];
		cashItem.itemDataArray[0]     = new DropItemData();
		cashItem.itemDataArray[0].equipID = 0;
		cashItem.itemDataArray[0].possi       = 100f;
		cashItem.itemDataArray[0].numMin      = ClearTreasure.GetClearCash();
		cashItem.itemDataArray[0].numMax      = cashItem.itemDataArray[0].numMin;
		//get cash
		StateControl.Treasures[StateControl.TreasureCount] = cashItem;
		StateControl.TreasureCount++;
		// The layout is picked by the total item count including cash. With Treasures = 1, the
		// cash uses TreasurePos2[0] and the roll uses TreasurePos2[1]. Totals above three match no
		// case and show no effect.
		switch (Treasures + 1) {
			case 1:
				EffectManager.Show(37, MapData.Areas[ StateControl.AreaNow ].position + this.TreasurePos1[0]);
			break;
			case 2:
				EffectManager.Show(37, MapData.Areas[ StateControl.AreaNow ].position + this.TreasurePos2[0]);
			break;
			case 3:
				EffectManager.Show(37, MapData.Areas[ StateControl.AreaNow ].position + this.TreasurePos3[0]);
			break;
		}
		
		for(int i = 0; i < Treasures; i++){
			int DropID = 0;
			
			if (this.BetterTreasureByNoneDead && ChaData.charaControls.Length == PlayerData.GetTeamPCsID().Length) {
				DropID = this.BetterTreasureID[i];
			} else {
				DropID = this.TreasureID[i];
			}
			
			DropItem treasure = DropBoxTable.get_DropBox(DropID).get_DropItem();
			// A roll that yields null adds nothing and shows no effect, so its layout slot stays
			// empty and TreasureCount is unchanged.
			if(treasure != null && StateControl.Treasures != null){
				StateControl.Treasures[StateControl.TreasureCount]    = treasure;
				StateControl.TreasureCount++;
				switch (Treasures + 1) {
					case 1:
						EffectManager.Show(37, MapData.Areas[ StateControl.AreaNow ].position + this.TreasurePos1[i + 1]);
					break;
					case 2:
						EffectManager.Show(37, MapData.Areas[ StateControl.AreaNow ].position + this.TreasurePos2[i + 1]);
					break;
					case 3:
						EffectManager.Show(37, MapData.Areas[ StateControl.AreaNow ].position + this.TreasurePos3[i + 1]);
					break;
				}
			}
		}
	}
	
	public static int GetClearCash() {
		if(LevelLoader.instance == null) {
			return 0;
		}
		// Character 6 of the stage name is the stage digit, and characters 7–8 are a two-digit
		// number read as one-based. With '3' and then '07' in those places, the cash is
		// ClearMoney3[6]. Non-digit characters make int.Parse throw.
		string stage  = LevelLoader.instance.stageName.Substring(6, 1);
		string number = LevelLoader.instance.stageName.Substring(7, 2);
		
		int intStage  = int.Parse(stage);
		int intNumber = int.Parse(number) - 1;
		switch(intStage){
			case 1:
				return EXPLists.ClearMoney1[intNumber];
			case 2:
				return EXPLists.ClearMoney2[intNumber];
			case 3:
				return EXPLists.ClearMoney3[intNumber];
			case 4:
				return EXPLists.ClearMoney4[intNumber];
			case 5:
				return EXPLists.ClearMoney5[intNumber];
			case 6:
				return EXPLists.ClearMoney6[intNumber];
			case 7:
				return EXPLists.ClearMoney7[intNumber];
			case 8:
				return EXPLists.ClearMoney8[intNumber];
			case 9:
				return EXPLists.ClearMoney9[intNumber];
		}
		// A stage digit outside 1–9 gives no cash.
		return 0;
	}
}
