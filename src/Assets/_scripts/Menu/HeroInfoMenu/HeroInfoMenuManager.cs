/*
 * Fills a hero-info menu with characters and shows the selected one's details in
 * HeroInfoUIController. Team members are added first, in team-slot order, then every bought
 * character not in the team. Selecting a button sets curCharacter, which subclasses use for
 * upgrades and which is cleared when the menu is disabled.
 */
using UnityEngine;

public class HeroInfoMenuManager : MenuManager
{
	public HeroInfoUIController heroInfoUIController;
	
	[HideInInspector]
	public CharacterDataAdapter curCharacter;
	
	//處理離開選單
	protected override void OnDisable()
	{
		base.OnDisable();
		// Clears the cached character on leaving the menu; it is set again only by
		// UpdateCharacterSelecting.
		curCharacter = null;
	}
	
	//初始化選單上的資料
	protected override void InitailzeCustomData()
	{
		heroInfoUIController.Initialize(menuDataCenter.characterBuilder);
	}
	
	//將角色物件添加進此角色目錄的外觀按鈕
	protected override void CharacterToMenuOnStart()
	{
		int wIndex = 0;
		
		for(int i = 0; i < menuDataCenter.teamInfoIndex.Length; ++i)
		{
			wIndex = menuDataCenter.teamInfoIndex[i];
			
			// -1 marks an empty team slot, and other values index into CharacterInfo; e.g.
			// teamInfoIndex {2,-1,0} adds CharacterInfo[2] and then CharacterInfo[0].
			if(wIndex != -1)
			{
				characterMenu.Add_Character(menuDataCenter.CharacterInfo[wIndex]);
			}
		}
		
		foreach(CharacterDataAdapter otherChar in menuDataCenter.CharacterInfo)
		{
			// !TeamState keeps the team members added above from being added twice.
			if(otherChar.BoughtState && !otherChar.TeamState)
			{
				characterMenu.Add_Character(otherChar);
			}
		}
		
	}
	
	//當角色按鈕被按下時，更新角色物件的資訊
	protected override void UpdateCharacterSelecting()
	{
		// With no buttons, curCharacter and the UI keep their previous values.
		if(characterMenu.ButtonList.Count == 0)
			return;
		
		curCharacter = characterMenu.get_CurCharacterInfo();	
			
		heroInfoUIController.UpdateHeroInfo(curCharacter);
	}
	
	protected void SelectKnight()
	{
		for(int i = 0; i < characterMenu.ButtonList.Count; ++i)
		{
			// Selects only the first button whose character has pcIndex 0; if none matches, the
			// selection is unchanged.
			if(characterMenu.ButtonList[i].CharacterInfo.pcIndex == 0)
			{
				characterMenu.ButtonList[i].set_Selected();
				break;
			}
		}
	}
	
	protected void SetWeaponPSEmitDelay(float delayTime)
	{
		if((heroInfoUIController.heroStage != null) &&
			(heroInfoUIController.heroStage.CurrentHero != null))
			heroInfoUIController.heroStage.CurrentHero.SetWeaponParticleDelay(delayTime);
	}
	
	public override void RefreshDataInMenu()
	{
		UpdateCharacterSelecting();
	}
}
