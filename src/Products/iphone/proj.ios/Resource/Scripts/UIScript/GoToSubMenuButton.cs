/*
 * A two-state menu button that jumps to the submenu chosen in the inspector. On wake it
 * deactivates itself when the VersionControl flag for its target is off, and a privacy policy
 * button also shifts its position and rescales the UnderLine object for some countries. A press
 * selects it, releasing off the button clears the selection, and a tap or release while it is
 * still selected runs LoadSubMenu. Most targets go through LevelLoader, while the others show a
 * message box, open a web page or report an event.
 */
using UnityEngine;

public class GoToSubMenuButton : SelectableTwoStateButton {

	public enum SubMenuList
	{
		Equip,
		Hero,
		BigMap,
		Achievement,
		Record,
		Main,
		SmallMap,
		System,
		Money,
		PrivacyPolicy,
		CompanyWeb,
		Service
	}
	public SubMenuList subMenu;
	
	protected override void Awake()
	{
		base.Awake();

		// Buttons whose feature is switched off are deactivated here, once, so later flag changes
		// do not bring them back.
		if(subMenu == SubMenuList.Money && !VersionControl.Ver_BuyGoldSwitch)
		{
			gameObject.SetActive(false);
		}

		if(subMenu == SubMenuList.PrivacyPolicy)
		{
			if(!VersionControl.ShowPrivacyPolicy)
			{
				gameObject.SetActive(false);
			}
			else
			{
				GameObject line = GameObject.Find("UnderLine");
				string tempString = TextTable.get_UITextByID(208);
				
				// The underline width follows the length of text 208: with a 10-character string,
				// country 1 gives an x scale of 32.5 and country 3 gives 12.8. Other country
				// values leave the button and the line untouched.
				if(TextTable.tempCountry == 1)
				{
					gameObject.transform.position += Vector3.right * 160;
					line.transform.localScale = new Vector3(tempString.Length * 3.25f,1,0.2f);
				}	
				if(TextTable.tempCountry == 3)
				{				
					gameObject.transform.position += Vector3.right * 135;
					line.transform.localScale = new Vector3(tempString.Length * 1.28f,1,0.2f);
				}
			}
		}

		if(subMenu == SubMenuList.CompanyWeb && !VersionControl.ShowCompanyWeb)
		{
			gameObject.SetActive(false);
		}

		if(subMenu == SubMenuList.Service && !VersionControl.UseMuneris)
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Selection acts as an arming step: dragging off before release cancels it, so the menu only
	/// loads when the press ends on the button.
	/// </summary>
	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			set_Selected();
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
		{
			HideSelected();
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			if(IsSelecting())
			{
				LoadSubMenu();
			}
		}
	}
	
	public void LoadSubMenu()
	{
		switch(subMenu)
		{
		case SubMenuList.Equip:
			LevelLoader.instance.Load_EquipMenu();
			break;
		case SubMenuList.Hero:
			LevelLoader.instance.Load_HeroMenu();
			break;
		case SubMenuList.Record:
			LevelLoader.instance.Load_RecordMenu();
			break;
		case SubMenuList.Achievement:
			LevelLoader.instance.Load_AchievementMenu();
			break;
		case SubMenuList.BigMap:
			LevelLoader.instance.Load_BigmapMenu();
			break;
		case SubMenuList.Main:
			LevelLoader.instance.Load_MainMenu();
			break;
		case SubMenuList.SmallMap:
			LevelLoader.instance.Load_MapMenu();
			break;
		case SubMenuList.System:
			LevelLoader.instance.Load_SystemOptionMenu();
			break;
		case SubMenuList.Money:
			LevelLoader.instance.Load_MoneyMenu();
			break;
		case SubMenuList.PrivacyPolicy:
			// Version type 2 shows a message chosen by PrivacyPolicyType 0 to 3, and any other
			// value shows nothing. All other version types open the policy page instead.
			if(VersionControl.VersionType == 2)
			{
				if(VersionControl.PrivacyPolicyType == 0)
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(240), MessageWindowType.OK, null, null);
				}
				else if(VersionControl.PrivacyPolicyType == 1)
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(239), MessageWindowType.OK, null, null);
				}
				else if(VersionControl.PrivacyPolicyType == 2)
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(241), MessageWindowType.OK, null, null);
				}
				else if(VersionControl.PrivacyPolicyType == 3)
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(242), MessageWindowType.OK, null, null);
				}
			}
			else
			{
				Application.OpenURL("http://www.publisher.example/privacy.html");
			}
			break;
		case SubMenuList.CompanyWeb:
			Application.OpenURL("http://portal.carrier.example/c/index.html");
			break;
		case SubMenuList.Service:
			// Unlike the other cases, this one loads no menu and clears its own selection after
			// reporting the event.
			Muneris.AppEvent.AppEvents.Report("customersupport");
			HideSelected();
			break;
		}
	}
	
	/// <summary>
	/// Greys all child text, makes the icon sprite 60 percent opaque and stops input, so the button
	/// stays visible but no longer responds.
	/// </summary>
	public void DisableButton()
	{
		SpriteText[] all = GetComponentsInChildren<SpriteText>();
		if(all != null)
			for(int i=0;i<all.Length;i++)
				all[i].SetColor(new Color(0.7f, 0.7f, 0.7f, 1.0f));
		
		superIconSprite.SetColor(new Color(1.0f,1.0f,1.0f,0.6f));
		StopInput();
	}
}
