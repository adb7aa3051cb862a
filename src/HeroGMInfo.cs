/*
 * Debug and GM overlay drawn with IMGUI while menuButton is selected. Awake lays out
 * screen-proportional windows for whichever GMCommand flags are on. It disables the component when
 * a reference is missing or both flags are off. The debug window reads the menu's current
 * character each GUI pass and stores it, so Update can recompute that character's stats. The level
 * changer writes a level to one or all characters, then refreshes the menu.
 */
using UnityEngine;

public class HeroGMInfo : MonoBehaviour {
	public MenuManager menuManager;
	public SubMenuIcon menuButton;
	
	Rect debugWindowRect;
	Rect infoButtonRect;
	Rect levelChangerRect;
	
	private CharacterDataAdapter curCharacter = null;
	private Vector2 scrollPosition = Vector2.zero;
	
	private bool booInfoOpenState = false;
	private bool booLevelChangerOpenState = false;
	
	private int intTargetLevel = 10;

	#region MonoBehaviour functions
	void OnDisable() {
		menuManager = null;
	}
	
	void Awake() {
		// Both references are required; disabling stops Update and OnGUI from running.
		if (!menuManager || !menuButton) {
			this.enabled = false;
			return;
		}
		
		if (GMCommand.debugFunctionEnabled) {
			// Right 30% of the screen, from 20% to 80% height; at 1920x1080 that is x 1344, y 216,
			// 576 by 648.
			debugWindowRect = new Rect(Screen.width - Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.height * 0.6f);
			infoButtonRect = new Rect(Screen.width - Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.1f, Screen.height * 0.1f);
			booInfoOpenState = true;
		} 
		
		if (GMCommand.GMCommandEnabled) {
			// Strip along the bottom 15%, starting 30% from the left.
			levelChangerRect = new Rect(Screen.width * 0.3f, Screen.height * 0.85f, Screen.width * 0.7f, Screen.height * 0.15f);
			booLevelChangerOpenState = true;
		}
		
		if (!GMCommand.debugFunctionEnabled && !GMCommand.GMCommandEnabled)
			this.enabled = false;
	}
	
	void Update() {
		// curCharacter is set only from the GUI windows, so nothing is recomputed until one has
		// run.
		if (curCharacter != null && GMCommand.debugFunctionEnabled) {
			curCharacter.UpdateEquipAtkDef();
			curCharacter.UpdateLevelAtkDef();
			curCharacter.UpdateSkillAtkDef();
		}
	}
	
	void LevelChangerWindowFunc(int windowID) {
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("<", GUILayout.Width(Screen.width * 0.1f), GUILayout.Height(Screen.height * 0.1f))) {
			// Each click moves the level by one, starting from 10.
			intTargetLevel--;
		}
		GUILayout.Label(intTargetLevel.ToString(), GUILayout.Width(Screen.width * 0.1f));
		if (GUILayout.Button(">", GUILayout.Width(Screen.width * 0.1f), GUILayout.Height(Screen.height * 0.1f))) {
			intTargetLevel++;
		}
		GUILayout.Space(10f);
		if (GUILayout.Button("To Current", GUILayout.Height(Screen.height * 0.1f))) {
			// Reads the selection at click time; this also becomes the character Update
			// recalculates.
			curCharacter = menuManager.characterMenu.get_CurCharacterInfo();
			curCharacter.Level = intTargetLevel;
			
			// Refresh so the menu shows the new level.
			menuManager.RefreshDataInMenu();
		}
		
		if (GUILayout.Button("To All", GUILayout.Height(Screen.height * 0.1f))) {
			// Applies the level to every character in the data center.
			foreach (CharacterDataAdapter curInfo in menuManager.menuDataCenter.CharacterInfo) {
				curInfo.Level = intTargetLevel;
			}
			
			menuManager.RefreshDataInMenu();
		}
		
		GUILayout.EndHorizontal();
	}
	
	void DebugWindowFunc(int windowID) {
		if (GUILayout.Button("Close", GUILayout.Height(20f))) {
			booInfoOpenState = false;
		}
		
		// Until the menu finishes initializing, only Close is drawn.
		if (!menuManager.IsFinishInitialize)
			return;
		
		// Fetched on every GUI pass, so the window follows the menu's current selection.
		curCharacter = menuManager.characterMenu.get_CurCharacterInfo();
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUIStyle.none);
		GUILayout.Space(10f);
		
		// NextEXP is indexed by the player character's level.
		GUILayout.Label("EXP : " + curCharacter.playerCharacter.EXPNow + " / MaxEXP : " + EXPLists.NextEXP[curCharacter.playerCharacter.Level]);
		GUILayout.Label("hp : " + curCharacter.HP.ToString());
		GUILayout.Label("level : " + curCharacter.Level.ToString());
		GUILayout.Label("atk : " + curCharacter.AttackValue.ToString());
		GUILayout.Label("def : " + curCharacter.ProtectValue.ToString());
		GUILayout.Label("aSpd : " + curCharacter.AttackSpeed.ToString());
		GUILayout.Label("aRange : " + curCharacter.AttackRange.ToString());
		GUILayout.Label("move : " + curCharacter.MoveSpeed.ToString());
		GUILayout.Label("crit : " + curCharacter.Crit.ToString());
		GUILayout.Label("critD : " + curCharacter.CritDamage.ToString());
		GUILayout.Label("pow : " + curCharacter.POW.ToString());
		GUILayout.Label("weight : " + curCharacter.Weight.ToString());
		GUILayout.Label("reg : " + curCharacter.REG.ToString());
		GUILayout.Label("hpUp : " + curCharacter.characterData.hpUp.ToString());
		GUILayout.Label("atkUp : " + curCharacter.characterData.atkUp.ToString());
		GUILayout.Label("defUp : " + curCharacter.characterData.defUp.ToString());
		
		GUILayout.EndScrollView();
	}
	
	void OnGUI() {
		// Nothing is drawn unless the menu button is selected.
		if (!menuButton.IsSelecting())
			return;
		
		// While the info window is closed, a button reopens it.
		if (!booInfoOpenState) {
			GUILayout.BeginArea(infoButtonRect);
			if (GUILayout.Button("DebugInfo", GUILayout.Height(50))) {
				booInfoOpenState = true;
			}
			GUILayout.EndArea();
		}
		
		if (booInfoOpenState) {
			// Distinct window IDs 0 and 1 let IMGUI track the two windows separately.
			GUILayout.Window(0, debugWindowRect, DebugWindowFunc, "DebugInfo");
		}
		
		if (booLevelChangerOpenState) {
			GUILayout.Window(1, levelChangerRect, LevelChangerWindowFunc, "Level Changer");
		}
	}
	#endregion
	
}
