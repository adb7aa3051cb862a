/**
 * GUINormalIcons.cs
 * 
 **/
using UnityEngine;

/// <summary>
/// In-battle icon bar with per-character select buttons, up to three skill icons per character with
/// gray overlays, two heal markers and three item buttons. Action stores the component in the
/// static control field, re-lays it out for non-Default frame versions, fills the icons and items,
/// and then hides everything with SetIcon(false). Every static member works through control, so
/// Action must run first.
/// </summary>
public class GUINormalIcons : GUIDefault {

	/// <summary>
	/// Reference left edge in world units. SetGUIForiPhone5 subtracts the edge computed from the
	/// screen aspect from it to get the shift for the proportional layout.
	/// </summary>
	public const float LeftEdgeX = -29.9f;
	public const float RightEdgeX = -3.13f;
	public const float iPhone5Width = 4.52f;
	private const float SelectIconTouchLongLen = 1.6f;
	private const float SelectIconTouchShortLen = 1.8f;
	private const float SelectIconTouchShortLen2 = 1.25f;
	private const float SelectIconTouchLongOff = 0.2f;
	private const float SelectIconPosOff = 1.25f;
	private const float PauseIconWidth = 2.2f;
	public static GUINormalIcons control;
	/// <summary>
	/// Holds the last value passed to SetIcon(bool). SetSkillIcon ignores every call while it is
	/// false.
	/// </summary>
	public static bool isActive;
	/// <summary>
	/// Set only by SetGUIForiPhone5, so it keeps its previous value under the Default frame
	/// version. When true, SetItemUsed moves remaining items down instead of right.
	/// </summary>
	public static bool isWidthScreen;

	public ButtonSelectPC[] SelectButton = new ButtonSelectPC[4];	// TouchBox_B_Chara1~4
	public Renderer[] SelectButtonIcon = new Renderer[4];			// Chara1Icon~4Icon
	public GameObject[] SelectButtonFrame = new GameObject[4];		// TouchBox_B_Chara1~4_Frame
	public Renderer[] ItemButton = new Renderer[3];					// Icon_Op_Item1~3
	public Transform[] GUIButtons = new Transform[2];				// (TouchBox_A_Pause  TouchBox_Useskill)
	public Renderer[] SkillActiveIcon1 = new Renderer[3];			// SkillIcon1~3@Chara1
	public Renderer[] SkillActiveIcon2 = new Renderer[3];			// SkillIcon1~3@Chara2
	public Renderer[] SkillActiveIcon3 = new Renderer[3];			// SkillIcon1~3@Chara3
	public Renderer[] SkillActiveIcon4 = new Renderer[3];			// SkillIcon1~3@Chara4
	public GameObject[] SkillIconGray1 = new GameObject[3];			// SkillIcon1~3_Gray@Chara1
	public GameObject[] SkillIconGray2 = new GameObject[3];			// SkillIcon1~3_Gray@Chara2
	public GameObject[] SkillIconGray3 = new GameObject[3];			// SkillIcon1~3_Gray@Chara3
	public GameObject[] SkillIconGray4 = new GameObject[3];			// SkillIcon1~3_Gray@Chara4
	
	// Heal
	public	Transform[]		HealIcon = new Transform[2];
	/// <summary>
	/// Offsets from the selected character's frame. Index 1 is used only when both heal targets are
	/// the same character, so the two markers sit apart.
	/// </summary>
	public	Vector3[]		HealIconOff = new Vector3[2];
	public	static	int		HealTarNow = -1;
	


	public override void Action(CharaControl data){
		control = this;
		
		// The Default frame version keeps the layout authored in the scene.
		if(SystemData.uiFrameVertion != GameUIFrameVersion.Default){
			SetGUIForiPhone5();
		}

		SetIcon();
		for(int i = 0; i < control.ItemButton.Length; i++){
			if(PlayerData.GetProps(i) >= 0){
				control.ItemButton[i].gameObject.SetActive(true);
				// The icon id is split into two parts by hundreds; for example, id 1203 requests
				// GetEquipIcon(12, 3).
				int id = EquipmentTable.get_Equip(PlayerData.GetProps(i)).iconID;
				control.ItemButton[i].material.mainTexture = GetIcon.GetEquipIcon(id / 100, id % 100);
			}else{
				// Slots are handled in order, so shifts add up. If props 1 and 2 are both empty,
				// ItemButton[0] moves twice and ItemButton[1] moves once before it is hidden.
				SetItemUsed(i);
			}
		}
		// The bar starts hidden until something calls SetIcon(true).
		SetIcon(false);
	}
	
	public static void SetIcon(){

		for(int i = 0; i < control.SelectButton.Length; i++){
			if(i < ChaData.charaControls.Length){
				control.SelectButtonIcon[i].material.mainTexture = ChaData.charaControls[i].PCIcon;
				// The texture is scaled slightly above 1 and offset by the negated PCIconXOff, so
				// each character's portrait is aligned on its own, with a fixed vertical offset of
				// -0.14.
				control.SelectButtonIcon[i].material.mainTextureScale = new Vector2(1.1235955f, 1.1235955f);
				control.SelectButtonIcon[i].material.mainTextureOffset = new Vector2(-ChaData.charaControls[i].PCIconXOff, -0.14f);
			}else{
				// Select buttons with no matching character are hidden.
				control.SelectButton[i].gameObject.SetActive(false);
			}
		}

		// Heal
		SetHealIcon(0);
		SetHealIcon(1);

		// Characters fill icon rows in order, so the method returns once none are left. With two
		// characters, rows 3 and 4 are not touched.
		if(ChaData.charaControls.Length < 1){
			return ;
		}
		// A god character has one skill. Slot 0 takes the icon of SkillReceiverG.GodSkills[2], its
		// gray overlay is turned off, and slots 1 and 2 are hidden.
		if(ChaData.charaControls[0].isGod){
			control.SkillActiveIcon1[0].material.mainTexture 	= SkillReceiverG.GodSkills[2].Icon;
			control.SkillIconGray1[0].SetActive(false);
			control.SkillActiveIcon1[1].gameObject.SetActive(false);
			control.SkillActiveIcon1[2].gameObject.SetActive(false);
		}else{
			for(int i = 0;i < control.SkillActiveIcon1.Length;i++){
				// A null skill slot keeps whatever texture the icon already had.
				if(ChaData.charaControls[0].Skills[i] != null){
					control.SkillActiveIcon1[i].material.mainTexture 	= ChaData.charaControls[0].Skills[i].Icon;
				}
			}
		}

		if(ChaData.charaControls.Length < 2){
			return ;
		}
		if(ChaData.charaControls[1].isGod){
			control.SkillActiveIcon2[0].material.mainTexture 	= SkillReceiverG.GodSkills[2].Icon;
			control.SkillIconGray2[0].SetActive(false);
			control.SkillActiveIcon2[1].gameObject.SetActive(false);
			control.SkillActiveIcon2[2].gameObject.SetActive(false);
		}else{
			for(int i = 0;i < control.SkillActiveIcon2.Length;i++){
				if(ChaData.charaControls[1].Skills[i] != null){
					control.SkillActiveIcon2[i].material.mainTexture 	= ChaData.charaControls[1].Skills[i].Icon;
				}
			}
		}

		if(ChaData.charaControls.Length < 3){
			return ;
		}
		if(ChaData.charaControls[2].isGod){
			control.SkillActiveIcon3[0].material.mainTexture 	= SkillReceiverG.GodSkills[2].Icon;
			control.SkillIconGray3[0].SetActive(false);
			control.SkillActiveIcon3[1].gameObject.SetActive(false);
			control.SkillActiveIcon3[2].gameObject.SetActive(false);
		}else{
			for(int i = 0;i < control.SkillActiveIcon3.Length;i++){
				if(ChaData.charaControls[2].Skills[i] != null){
					control.SkillActiveIcon3[i].material.mainTexture 	= ChaData.charaControls[2].Skills[i].Icon;
				}
			}
		}

		if(ChaData.charaControls.Length < 4){
			return ;
		}
		if(ChaData.charaControls[3].isGod){
			control.SkillActiveIcon4[0].material.mainTexture 	= SkillReceiverG.GodSkills[2].Icon;
			control.SkillIconGray4[0].SetActive(false);
			control.SkillActiveIcon4[1].gameObject.SetActive(false);
			control.SkillActiveIcon4[2].gameObject.SetActive(false);
		}else{
			for(int i = 0;i < control.SkillActiveIcon4.Length;i++){
				if(ChaData.charaControls[3].Skills[i] != null){
					control.SkillActiveIcon4[i].material.mainTexture 	= ChaData.charaControls[3].Skills[i].Icon;
				}
			}
		}
	}	
	
	public static void SetIcon(bool isAct){
		isActive = isAct;

		for(int i = 0;i < control.SelectButton.Length;i++){
			// A select button is shown only when its character exists and isAct is true.
			if(i < ChaData.charaControls.Length && isAct){
				control.SelectButton[i].gameObject.SetActive(true);
			}else{
				control.SelectButton[i].gameObject.SetActive(false);
			}
		}
		
		for(int i = 0;i < control.SkillActiveIcon1.Length;i++){
			// The null-skill check comes before the god check, so a god's slot 0 also needs
			// Skills[0] to be non-null. The gray overlay follows isAct only while the skill's
			// GameObject (GodSkills[2] for a god) is active in the hierarchy; otherwise it is
			// hidden.
			if(ChaData.charaControls.Length < 1 || ChaData.charaControls[0].Skills[i] == null){
				control.SkillActiveIcon1[i].gameObject.SetActive(false);
			}else if(ChaData.charaControls[0].isGod){
				if(i <= 0){
					control.SkillActiveIcon1[i].gameObject.SetActive(isAct);
					if(SkillReceiverG.GodSkills[2].gameObject.activeInHierarchy == false){
						control.SkillIconGray1[i].SetActive(false);
					}else{
						control.SkillIconGray1[i].SetActive(isAct);
					}
				}else{
					control.SkillActiveIcon1[i].gameObject.SetActive(false);
				}
			}else{
				control.SkillActiveIcon1[i].gameObject.SetActive(isAct);
				if(ChaData.charaControls[0].Skills[i].gameObject.activeInHierarchy == false){
					control.SkillIconGray1[i].SetActive(false);
				}else{
					control.SkillIconGray1[i].SetActive(isAct);
				}
			}
		}

		for(int i = 0; i < control.SkillActiveIcon2.Length; i++){
			if(ChaData.charaControls.Length < 2 || ChaData.charaControls[1].Skills[i] == null){
				control.SkillActiveIcon2[i].gameObject.SetActive(false);
			}else if(ChaData.charaControls[1].isGod){
				if(i <= 0){
					control.SkillActiveIcon2[i].gameObject.SetActive(isAct);
					if(SkillReceiverG.GodSkills[2].gameObject.activeInHierarchy == false){
						control.SkillIconGray2[i].SetActive(false);
					}else{
						control.SkillIconGray2[i].SetActive(isAct);
					}
				}else{
					control.SkillActiveIcon2[i].gameObject.SetActive(false);
				}
			}else{
				control.SkillActiveIcon2[i].gameObject.SetActive(isAct);
				if(ChaData.charaControls[1].Skills[i].gameObject.activeInHierarchy == false){
					control.SkillIconGray2[i].SetActive(false);
				}else{
					control.SkillIconGray2[i].SetActive(isAct);
				}
			}
		}

		for(int i = 0; i < control.SkillActiveIcon3.Length; i++){
			if(ChaData.charaControls.Length < 3 || ChaData.charaControls[2].Skills[i] == null){
				control.SkillActiveIcon3[i].gameObject.SetActive(false);
			}else if(ChaData.charaControls[2].isGod){
				if(i <= 0){
					control.SkillActiveIcon3[i].gameObject.SetActive(isAct);
					if(SkillReceiverG.GodSkills[2].gameObject.activeInHierarchy == false){
						control.SkillIconGray3[i].SetActive(false);
					}else{
						control.SkillIconGray3[i].SetActive(isAct);
					}
				}else{
					control.SkillActiveIcon3[i].gameObject.SetActive(false);
				}
			}else{
				control.SkillActiveIcon3[i].gameObject.SetActive(isAct);
				if(ChaData.charaControls[2].Skills[i].gameObject.activeInHierarchy == false){
					control.SkillIconGray3[i].SetActive(false);
				}else{
					control.SkillIconGray3[i].SetActive(isAct);
				}
			}
		}

		for(int i = 0; i < control.SkillActiveIcon4.Length; i++){
			if(ChaData.charaControls.Length < 4 || ChaData.charaControls[3].Skills[i] == null){
				control.SkillActiveIcon4[i].gameObject.SetActive(false);
			}else if(ChaData.charaControls[3].isGod){
				if(i <= 0){
					control.SkillActiveIcon4[i].gameObject.SetActive(isAct);
					if(SkillReceiverG.GodSkills[2].gameObject.activeInHierarchy == false){
						control.SkillIconGray4[i].SetActive(false);
					}else{
						control.SkillIconGray4[i].SetActive(isAct);
					}
				}else{
					control.SkillActiveIcon4[i].gameObject.SetActive(false);
				}
			}else{
				control.SkillActiveIcon4[i].gameObject.SetActive(isAct);
				if(ChaData.charaControls[3].Skills[i].gameObject.activeInHierarchy == false){
					control.SkillIconGray4[i].SetActive(false);
				}else{
					control.SkillIconGray4[i].SetActive(isAct);
				}
			}
		}

		// Heal
		control.HealIcon[0].gameObject.SetActive(isAct);
		control.HealIcon[1].gameObject.SetActive(isAct);

		// Icon Change Material by Skill ReloadTime
		SkillReceiverG.SetPCIcons(SkillReceiverG.ReloadTimeNow > 0 ? false : true);

		// Items
		for(int i = 0; i < control.ItemButton.Length; i++){
			// An item button is shown only when its prop id is non-negative, matching the check in
			// Action.
			if(PlayerData.GetProps(i) >= 0){
				control.ItemButton[i].gameObject.SetActive(isAct);
			}else{
				control.ItemButton[i].gameObject.SetActive(false);
			}
		}
	}
	
	public static void SetNormalButtons(bool isAct){
		// Only GUIButtons[1] is toggled; GUIButtons[0] keeps its state.
		control.GUIButtons[1].gameObject.SetActive(isAct);
	}
	
	
	public override void SetGUISize(){

	}

	public void SetGUIForiPhone5()
	{
		// This gives the camera's visible width scaled to a height of 19.95. On a 1136x640 screen
		// the width is 35.41, leftEdge is (-33.03 - 35.41) / 2 = -34.22, and Off is -29.9 + 34.22
		// = 4.32.
		float cameraWidth 						= Screen.width * 19.95f / Screen.height;
		float leftEdge 							= (-33.03f - cameraWidth) / 2f;
		float Off 								= LeftEdgeX - leftEdge;

		// This branch uses a fixed wide layout: the select group moves 4.1 left, the item group
		// moves 3.6 right, and the items and select buttons are restacked. The else branch shifts
		// both groups by the proportional Off.
		if(SystemData.uiFrameVertion != GameUIFrameVersion.BetweenIpadAndIphone5){
			GUISkill.iPhone5OffSize = 3.6f;
			float selectOff = 4.1f;
			isWidthScreen = true;
			SelectButton[0].transform.parent.position 	-= Vector3.right * selectOff;
			ItemButton[0].transform.parent.position 	+= Vector3.right * GUISkill.iPhone5OffSize;

			// Item
			for(int i = 0; i < 3; i++){
				// The three items are spread along a diagonal. Item 0 moves by (5.3, 6.65), item 1
				// by (2.65, 3.75) and item 2 by (0, 0.85).
				ItemButton[i].transform.localPosition 	+= (Vector3.right + Vector3.up) * 2.65f * (2 - i) + Vector3.up * 0.25f * (5.4f - i);
			}

			// Select touch area
			for(int i = 0; i < 4; i++){
				BoxCollider box = SelectButton[i].collider as BoxCollider;
				// Every select collider gets the same widened box, nudged 0.2 along x.
				box.center = new Vector3(SelectIconTouchLongOff, 0f, 0f);
				box.size = new Vector3(SelectIconTouchLongLen, 1.25f, 1f);
			}

			for(int i = 0; i < 4; i++){
				// The select buttons step diagonally by 1.25 in x and 2.1875 in y per index, plus
				// 0.095 down. Button 3 moves by (-3.75, -6.6575).
				SelectButton[i].transform.localPosition -= (Vector3.right + Vector3.up * 1.75f) * 1.25f * i + Vector3.up * 0.095f;
			}
		}else{
			GUISkill.iPhone5OffSize = Off;
			isWidthScreen = false;
			// The skill button is placed 1.1 inside the computed left edge and takes the pause
			// button's height and depth.
			GUIButtons[1].position = new Vector3(leftEdge + 1.1f, GUIButtons[0].position.y, GUIButtons[0].position.z);
			SelectButton[0].transform.parent.position 	-= Vector3.right * Off;
			ItemButton[0].transform.parent.position 	+= Vector3.right * Off;
		}
	}

	private void Update(){
		for(int i = 0; i < ChaData.charaControls.Length; i++){
			// A character's frame is visible while GetSelected() returns zero or more. Frames are
			// indexed by character, one per frame slot.
			SelectButtonFrame[i].SetActive(ChaData.charaControls[i].GetSelected() >= 0 ? true : false);
		}
	}
	
	public static void SetHealFrame(int num){
	}
	public static void SetHealIcon(int tar){
		// A target of -1 parks the marker far off to the right at x = 100 instead of hiding it.
		if(ChaData.HealChasTarget[tar] == -1){
			control.HealIcon[tar].position = Vector3.right * 100f;
		}else{
			// When both markers target the same character, they share that frame and use offsets 0
			// and 1. With targets (2, 2), both sit on frame 2.
			if(ChaData.HealChasTarget[0] == ChaData.HealChasTarget[1]){
				control.HealIcon[0].position = control.SelectButtonFrame[ChaData.HealChasTarget[tar]].transform.position + control.HealIconOff[0];
				control.HealIcon[1].position = control.SelectButtonFrame[ChaData.HealChasTarget[tar]].transform.position + control.HealIconOff[1];
			}else{
				control.HealIcon[tar].position = control.SelectButtonFrame[ChaData.HealChasTarget[tar]].transform.position + control.HealIconOff[0];
				// With different targets, each marker uses offset 0 on its own frame. The other
				// marker is placed again too, so one that was pushed to offset 1 by a shared
				// target moves back.
				if(ChaData.HealChasTarget[(tar + 1) % 2] >= 0){
					control.HealIcon[(tar + 1) % 2].position = control.SelectButtonFrame[ChaData.HealChasTarget[(tar + 1) % 2]].transform.position + control.HealIconOff[0];
				}
			}
		}	
	}
	
	public static void SetSkillIcon(int cha, int num, bool active){
		// Ignored while the bar is hidden, so overlays don't appear through a hidden bar. The
		// overlay is shown when active is false, an out-of-range num is skipped, and a cha outside
		// 0 to 3 does nothing.
		if (isActive == false) {
			return ;
		}

		switch(cha){
		case 0 :
			if(control.SkillIconGray1.Length > num){
				control.SkillIconGray1[num].SetActive(!active);
			}
			break;
		case 1 :
			if(control.SkillIconGray2.Length > num){
				control.SkillIconGray2[num].SetActive(!active);
			}
			break;
		case 2 :
			if(control.SkillIconGray3.Length > num){
				control.SkillIconGray3[num].SetActive(!active);
			}
			break;
		case 3 :
			if(control.SkillIconGray4.Length > num){
				control.SkillIconGray4[num].SetActive(!active);
			}
			break;
		}
	}
	
	
	public static void SetItemUsed(int num){
		// Each item before num shifts by one slot, 2.65 to the right or, on wide screens, 2.85
		// down, to close the gap left by the hidden item.
		for(int i = 0; i < num; i++){
			if(!isWidthScreen){
				control.ItemButton[i].transform.localPosition += Vector3.right * 2.65f;
			}else{
				control.ItemButton[i].transform.localPosition -= Vector3.up * 2.85f;
			}
		}
		control.ItemButton[num].gameObject.SetActive(false);
	}
	
	private void OnDestroy(){
		// Static callers are left with a null control after the bar is destroyed.
		control = null;
	}
}
