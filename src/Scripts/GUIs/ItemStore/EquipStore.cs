/*
 * Keeps a randomly stocked equipment store for each save slot and stores it in PlayerPrefs. Awake
 * splits the low-worth equipment into gear and prop pools. set_PlayerData must run before SaveData
 * writes anything: it fixes the level cap and the slot key, then loads the saved stock or
 * restocks. OnSell draws a random count for each worth tier from the items the player qualifies
 * for, then saves them encrypted.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipStore : MonoBehaviour {
	
	public BigItemBag storeItemBag;
	[HideInInspector] public string dataKey = "equipStore";
	private int intHeightestLv = 0;
	private List<Equipment> prepareEquips = new List<Equipment>();
	private List<Equipment> prepareProps = new List<Equipment>();
	private bool booIsDataInitailized = false;
	
	public IItemBag StoreItemBag
	{
		get{return storeItemBag;}
	}
	
	void OnDestroy(){
		if(prepareEquips != null){
			prepareEquips.Clear();
			prepareEquips = null;
		}
		if(prepareProps != null){
			prepareProps.Clear();
			prepareProps= null;
		}
		storeItemBag = null;
	}
	
	void Awake(){
		// Only entries with ObjectWorth below 5 are stocked; a TypeID under 90 goes to the gear
		// pool and anything else to the prop pool.
		foreach(Equipment eq in EquipmentTable.data.Values){
			if(eq.ObjectWorth < 5){
				if(eq.TypeID < 90){
					prepareEquips.Add(eq);
				}else{
					prepareProps.Add(eq);
				}
			}
		}
	}
	
	public void set_PlayerData(int heightestLv,int chapterPassed,int dataID)
	{
		intHeightestLv = heightestLv;
		// The slot number is appended to the base key, so slot 2 reads and writes "equipStore2".
		dataKey += dataID.ToString();
		ReadData();
		booIsDataInitailized = true;
	}
	
	public void SaveData(){
		if(storeItemBag != null && booIsDataInitailized)
			WriteData();
	}
	
	public void OnSell()
	{
		storeItemBag.clear_AllItems();
		
		// Random.Range with ints excludes its upper bound, so gear gets 1–2 items at worth 4, 2–3
		// at worth 3, 3–4 at worth 2 and 5–6 at worth 1; props get 1–4 at worth 1 and 0–4 at worth
		// 2.
		PrepareItemOnSell(prepareEquips,4,Random.Range(1,3));
		PrepareItemOnSell(prepareEquips,3,Random.Range(2,4));
		PrepareItemOnSell(prepareEquips,2,Random.Range(3,5));
		PrepareItemOnSell(prepareEquips,1,Random.Range(5,7));
		PrepareItemOnSell(prepareProps,1,Random.Range(1,5));
		PrepareItemOnSell(prepareProps,2,Random.Range(0,5));
		
		WriteData();
	}
	
	private void PrepareItemOnSell(List<Equipment> prepareItems,int worthValue,int itemNum)
	{
		if(itemNum == 0)
			return;
		
		Equipment[] sameWorthEquips = null;
		List<IItemData> itemEnableSell = new List<IItemData>();
		sameWorthEquips = get_ItemsByWorthValue(prepareItems,worthValue);
		if(sameWorthEquips != null)
		{
			for(int i = 0 ; i < sameWorthEquips.Length ; i ++)
			{
				if(CheckEnableSellItem(sameWorthEquips[i]))
				{
					itemEnableSell.Add(sameWorthEquips[i]);
				}
			}
		}else
		{
			return;
		}
		sameWorthEquips = null;
		
		// If the eligible items don't exceed the requested count, all of them are stocked;
		// otherwise itemNum distinct items are drawn, each one removed once picked so none
		// repeats.
		if(itemEnableSell.Count <= itemNum )
		{
			for(int i = 0 ; i < itemEnableSell.Count;i ++)
			{
				storeItemBag.add_ItemToBag(itemEnableSell[i]);
			}	
		}
		else
		{
			int prepareIndex = 0;
			for(int i = 0 ; i < itemNum;i ++)
			{
				prepareIndex = Random.Range(0,itemEnableSell.Count);
				
				storeItemBag.add_ItemToBag(itemEnableSell[prepareIndex]);
				itemEnableSell.RemoveAt(prepareIndex);
			}	
		}
		
		itemEnableSell.Clear();
		itemEnableSell = null;
	}
	
	private Equipment[] get_ItemsByWorthValue(List<Equipment> prepareItems,int worthValue)
	{
		List<Equipment> eqs = new List<Equipment>();
		for(int i = 0 ; i < prepareItems.Count; i++)
		{
			if(prepareItems[i].ObjectWorth == worthValue)
			{
				eqs.Add( prepareItems[i]);
			}
		}
		return eqs.ToArray();
	}
	
	private bool CheckEnableSellItem(IItemData item)
	{
		if(item.TeamLimit > intHeightestLv)
			return false;
		if(!CompareAchieveLimit(item.AchieveLimitID))
			return false;
		return true;
	}
	
	private bool CompareChapterLimit(int[] limitID,int playerHaving)
	{
		if(limitID == null || (limitID != null && limitID[0] == -1))
		{
			return true;
		}
		for(int i =0 ; i < limitID.Length ; i ++)
		{
			if(playerHaving < limitID[i])
			{
				return false;
			}
		}
		return true;
	}
	
	private bool CompareAchieveLimit(int[] limitID)
	{
		// A null list or a first entry of -1 means there is no requirement, and needing more IDs
		// than the player owns achievements can never be met. Example: requiring {3,7} while
		// owning {3,5} finds 3, misses 7 and returns false.
		if(limitID == null || (limitID != null && limitID[0] == -1))
			return true;
		if(limitID.Length > AchievementManager.playerAchievement.Count)
			return false;
		
		bool _tempBool = false;
		for(int i = 0 ; i < limitID.Length ; i ++)
		{
			_tempBool = false;
			for(int j = 0; j < AchievementManager.playerAchievement.Count ; j ++)
			{
				if(limitID[i] == AchievementManager.playerAchievement[j].intID)
				{
					_tempBool = true;
					break;
				}
			}
			if(!_tempBool)
				break;
		}
		return _tempBool;
	}
	
	public void WriteData()
	{
		int[] totalItemID = storeItemBag.GetTotalItemID();
		string saveItemsID = string.Empty;
		int totalIDCount = totalItemID.Length;
		if(totalIDCount == 0)
		{
			PlayerPrefs.DeleteKey(dataKey);
			return;
		}
		// IDs are joined with commas and no trailing comma, so {12,40,7} becomes "12,40,7"; the
		// result is encrypted using the slot key as the key.
		for(int i = 0 ; i < totalIDCount - 1 ; i ++)
		{
			saveItemsID += (totalItemID[i] + ",");
		}
		saveItemsID += totalItemID[totalIDCount - 1];
		string encrpIdStr = EncryptAES.encrypt(saveItemsID,dataKey);
		PlayerPrefs.SetString(dataKey,encrpIdStr);
	}
	
	public void ReadData()
	{
		string encrpStr = PlayerPrefs.GetString(dataKey,"nothing");
		// A missing key returns the "nothing" default. That, or the loader's update flag, restocks
		// through OnSell, which also saves.
		if(encrpStr == "nothing" || LevelLoader.instance.needUpdateStroe)
		{
			OnSell();
		}
		else
		{
			encrpStr = EncryptAES.decrypt(encrpStr,dataKey);
			string[] itemsID = encrpStr.Split(',');
			
			storeItemBag.clear_AllItems();
			
			foreach(string id in itemsID)
			{
				try{
					storeItemBag.add_ItemToBag(EquipmentTable.get_Equip(System.Int32.Parse(id)));
				}catch{Debug.LogWarning(id + "faile to add to store.");}
			}
		}
		
	}
}
