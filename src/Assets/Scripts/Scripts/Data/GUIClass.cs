/*
 * Holds several Unity behaviours for the battle screen and monster setup. GUISkill shows the
 * selected character's skill buttons with cooldown overlays, and for priests the team icons and a
 * heal-target frame. Action sets its static control and Tar, and Update and the static helpers do
 * nothing until then. GUIString reveals text one character per fixed step, stopping at an '@'
 * marker. MonsterCreator builds one hidden template per monster slot in CreatePreModels, then
 * MonsterSpawn clones a template, attaches AI and an HP bar, and reports back to the spawn point
 * through a "Spawn" message, either at once or later through DeadTrigger.
 */
using UnityEngine;
using System.Collections;

public class GUISkill : GUIDefault {
	/// <summary>
	/// Shared by the static helpers below. Both fields are set in Action and cleared in OnDestroy,
	/// and every helper that checks them returns early while either is null.
	/// </summary>
	public static CharaControl Tar;
	public static GUISkill control;

	public Transform HealFrame;
	/// <summary>
	/// Button, ButtonGray and ButtonRed are parallel arrays indexed by skill slot. Button carries
	/// the icon, ButtonGray is the cooldown overlay scaled in Update, and ButtonRed is shown while
	/// reloading or blocked.
	/// </summary>
	public Transform[] Button = new Transform[3];
	public Transform[] ButtonGray = new Transform[3];
	public Transform[] ButtonRed = new Transform[3];
	public ButtonSelectPCAct[] TeamIcon = new ButtonSelectPCAct[4];

	/// <summary>
	/// One past the highest non-null skill slot, so Update never looks beyond it. For example,
	/// Skills [a, null, c] gives 3, and the null slot is skipped inside the loop.
	/// </summary>
	private int MaxSkillNum = 0;
	/// <summary>
	/// A nonzero value makes the next Action call shift the layout once through SetGUIForiPhone5,
	/// which then resets it to 0.
	/// </summary>
	public static float iPhone5OffSize = 0;

	/// <summary>
	/// -1 means no heal target. It is set from ChaData's heal tables or by a direct pick in
	/// SetHealFrame(int).
	/// </summary>
	public static int HealTarNow = -1;
	public override void Action (CharaControl data) {
		control = this;
		Tar = data;

		// Runs after control and Tar are assigned, because SetTeamIcon returns early without them.
		SetTeamIcon ();

		MaxSkillNum = 0 ;

		// A god character uses a single button that shows GodSkills[2], and slots 1 and 2 are
		// hidden.
		if (Tar.isGod == true ) {
			MaxSkillNum = 1;
			Button[0].gameObject.SetActive(true);
			Button[0].renderer.material.mainTexture = SkillReceiverG.GodSkills[2].Icon ;
			for (int i = 1 ; i < 3 ; i++){
				Button[i].gameObject.SetActive(false);
			}
		} else {
			for (int i = 0 ; i < 3 ; i++){
				if (data.Skills[i] != null ){
					MaxSkillNum = i+1;
					Button[i].gameObject.SetActive(true);
					Button[i].renderer.material.mainTexture = data.Skills[i].Icon ;
				}else {
					Button[i].gameObject.SetActive(false);
				}
			}
		}

		if (iPhone5OffSize != 0) {
			SetGUIForiPhone5 ();
		}
	}
	
	public override void SetGUISize(){
	}

	void Update () {
		if (control == null || Tar == null) {
			return;
		}

		if (Tar.isGod == true ) {
			if(SkillReceiverG.GodSkills[2] != null && SkillReceiverG.GodSkills[2].ReloadTimeNow > 0) {

				ButtonRed[0].gameObject.SetActive(true);
				ButtonGray[0].gameObject.SetActive(true);
			
				// This is the fraction of the reload still left. For example, ReloadTimeNow 3 and
				// ReloadTime 12 give a scale of 0.25 and a local y of -0.375. The overlay's bottom
				// edge stays at -0.5, so it shrinks down toward the bottom as the reload finishes.
				float YSize = SkillReceiverG.GodSkills[2].ReloadTimeNow / SkillReceiverG.GodSkills[2].ReloadTime ;

				ButtonGray[0].localScale = new Vector3(1,YSize,1);
				ButtonGray[0].localPosition = new Vector3(0 , (YSize-1)/2 ,0.2f);

			}else {
				ButtonRed[0].gameObject.SetActive(false);
				ButtonGray[0].gameObject.SetActive(false);
			}
			
			// This runs after the reload branch, so while one-skill-at-a-time is on, a blocking
			// skill's red cover follows GetPlayingSkill for the legion instead.
			if (ButtonTest.OneSkillOneTime == true ){
				if (SkillReceiverG.GodSkills[2].NeedBlock == true ){
					ButtonRed[0].gameObject.SetActive(SkillReceiverDefault.GetPlayingSkill(Tar.charaLegion));
				}
			}
		}else {
			for (int i = 0 ; i < MaxSkillNum ; i++){
				if (Tar.Skills[i] == null) {
					continue;
				}
				// A god skill held by a character for whom isNewGodSkill is false shows the shared
				// SkillReceiverG reload timer instead of the skill's own timer.
				if(Tar.Skills[i].isGodSkill && SkillReceiverG.isNewGodSkill(Tar) == false) {
					if(SkillReceiverG.ReloadTimeNow > 0) {
						ButtonRed[i].gameObject.SetActive(true);
						ButtonGray[i].gameObject.SetActive(true);
					
						float YSize = 0 ;
						YSize = SkillReceiverG.ReloadTimeNow / SkillReceiverG.ReloadTime ;

						ButtonGray[i].localScale = new Vector3(1,YSize,1);

						ButtonGray[i].localPosition = new Vector3(0 , (YSize-1)/2 ,0.2f);
					}else {
						ButtonRed[i].gameObject.SetActive(false);
						ButtonGray[i].gameObject.SetActive(false);
					}
				}else {
					if(Tar.Skills[i].ReloadTimeNow >0) {
						ButtonRed[i].gameObject.SetActive(true);
						ButtonGray[i].gameObject.SetActive(true);
						
						float YSize = 0 ;
						YSize = Tar.Skills[i].ReloadTimeNow / Tar.Skills[i].ReloadTime ;
						
						ButtonGray[i].localScale = new Vector3(1,YSize,1) ;
						
						ButtonGray[i].localPosition= new Vector3(0 , (YSize-1)/2 ,0.2f);
					}else {
						ButtonRed[i].gameObject.SetActive(false);
						ButtonGray[i].gameObject.SetActive(false);
					}
				}
				
				if (ButtonTest.OneSkillOneTime == true ){
					if (Tar.Skills[i].NeedBlock == true ){
						ButtonRed[i].gameObject.SetActive(SkillReceiverDefault.GetPlayingSkill(Tar.charaLegion));
					}
				}
			}
		}
	}

	/// <summary>
	/// First hides every team icon and the heal frame. A non-priest only refreshes HealTarNow. A
	/// priest gets icons for as many team members as both arrays hold, and the frame is placed only
	/// when the priest already has an action target.
	/// </summary>
	public static void SetTeamIcon(){
		if (control == null || Tar == null) {
			return;
		}

		for (int i = 0 ; i < control.TeamIcon.Length ; i++) {
			control.TeamIcon[i].gameObject.SetActive(false);
		}
		control.HealFrame.gameObject.SetActive(false);

		if ( Tar.job != ChaData.Job.Priest ){
			SetHealFrame(false);
			return ;
		}
			
		if (Tar.actionTarget != null) {
			SetHealFrame(true);
		}
		
		for (int i = 0 ; i < control.TeamIcon.Length && i < ChaData.charaControls.Length ; i++) {
			control.TeamIcon[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Finds Tar's ChaID in HealChasNum and copies the matching entry of the parallel
	/// HealChasTarget into HealTarNow, stopping at the first match. With no match the frame is
	/// hidden and HealTarNow keeps its old value.
	/// </summary>
	public static void SetHealFrame(bool setPic) {
		if (control == null || Tar == null) {
			return;
		}
		
		int i = (Tar as PCControl).ChaID ;
		for (int j = 0 ; j < ChaData.HealChasNum.Length ; j ++) {
			if (ChaData.HealChasNum[j] == i) {
				HealTarNow = ChaData.HealChasTarget[j];
				if (setPic && HealTarNow >= 0) {
					SetHealFramePic(ChaData.HealChasTarget[j]) ;
				}
				return ;
			}
		}
		control.HealFrame.gameObject.SetActive(false);
		return ;
	}

	/// <summary>
	/// Records the pick, moves the frame onto it and orders Tar to act on that team member. This
	/// relies on control and Tar having been set by Action.
	/// </summary>
	public static void SetHealFrame (int tar) {

		HealTarNow = tar;
		SetHealFramePic (tar) ;
		Tar.ActionAttack (ChaData.charaControls [tar]);

	}

	/// <summary>
	/// On a wide screen the team icons form a column, so the frame takes the first icon's x and the
	/// target icon's y. Otherwise they form a row, so the frame takes the target's x and keeps its
	/// own y.
	/// </summary>
	public static void SetHealFramePic(int tar){
		control.HealFrame.gameObject.SetActive(true);
		if (GUINormalIcons.isWidthScreen) {
			control.HealFrame.position = new Vector3(control.TeamIcon[0].transform.position.x , control.TeamIcon[tar].transform.position.y , control.HealFrame.position.z);
		} else {
			control.HealFrame.position = new Vector3(control.TeamIcon[tar].transform.position.x , control.HealFrame.position.y , control.HealFrame.position.z);
		}
	}

	/// <summary>
	/// On a wide screen each team icon goes 2.4 units below the matching select button. Otherwise
	/// the icons' parent shifts left. The three skill buttons move right by the offset and down by
	/// 0.65, 0.90 and 1.15 units.
	/// </summary>
	public void SetGUIForiPhone5(){
		if (GUINormalIcons.isWidthScreen) {
			for (int i = 0 ; i < 4 ; i++){
				TeamIcon[i].transform.position = GUINormalIcons.control.SelectButton[i].transform.position - Vector3.up * 2.4f ;
			}
		} else {
			TeamIcon[0].transform.parent.position -= Vector3.right * iPhone5OffSize ;
		}
		for (int i = 0 ; i < 3 ; i++){
			Button[i].position += Vector3.right * iPhone5OffSize - Vector3.up * (0.65f + i * 0.25f);
		}
		// Cleared so later Action calls do not shift the layout again.
		iPhone5OffSize = 0 ;
	}

	/// <summary>
	/// Clearing the statics stops Update and the static helpers from touching a destroyed object.
	/// </summary>
	void OnDestroy () {
		Tar = null;
		control = null;
	}
}
public class GUIStartWhenRetry : GUIDefault {

	public override void Action (CharaControl data) {

	}

	public override void SetGUISize(){

	}
}
public class GUIString : MonoBehaviour {
	
	/* 
	 * @		換行
	 */
	
	public float MaxWidth = 700;
	public SpriteText sprite ;
	public bool isSet = false ;

	public string STR  = "";
	/// <summary>
	/// Index just after the '@' that ended the last SetString. The caller passes it back as start
	/// to show the next page.
	/// </summary>
	public int breakPoint = -1;
	string STRNow = "";
	
	/// <summary>
	/// Returns true when the text from start to the end has no '@', and false when another page
	/// follows. A null string returns true and changes nothing. For example, Draw("Hi@there", 0)
	/// shows "Hi", sets breakPoint to 3 and returns false, and Draw(str, 3) then shows "there" and
	/// returns true.
	/// </summary>
	public bool Draw (string str, int start) {
		if (str == null) {
			return true;
		}
		bool booAll = SetString (str , start) ;
		isSet = false;
		sprite.Text = STRNow = "";
		// Enabling the component starts the FixedUpdate reveal from an empty string.
		ShowFrame ();
		return booAll;
	}
	
	bool SetString(string str , int start){
		int i = start;
		STR = "";
		string s = "";
		for (; i < str.Length; i ++) {
			s = str.Substring(i , 1);
			if (s.Equals("@")){
				breakPoint = i + 1;
				return false;
			}

			STR += s ;
		}

		return true;
	}
	
	public void ShowFrame(){
		enabled = true;
	}
	
	public void DiableFrame(){
		enabled = false;
	}
	
	/// <summary>
	/// Adds one character per fixed step. Once the whole page is shown, it marks isSet and disables
	/// itself, so nothing runs until the next Draw.
	/// </summary>
	public void FixedUpdate(){
		if (STRNow.Length < STR.Length) {
			STRNow += STR.Substring(STRNow.Length , 1);
			DrawString (STRNow);
		}else {
			isSet = true;
			enabled = false;
		}
	}

	public void DrawString (string str) {
		sprite.Text = str;
	}
	/// <summary>
	/// Skips the reveal and shows the whole page at once.
	/// </summary>
	public void DrawStringFinish () {
		sprite.Text = STR ;
		isSet = true;
		enabled = false ;
	}
	public void DrawStringFinish (string str) {
		sprite.Text = str ;
		isSet = true;
		enabled = false ;
	}
}
public class HitParticle : MonoBehaviour {
	public ParticleEmitter particleSys, particleSysE;
	
	public void EmitPlayer(Vector3 position){
		if (particleSys == null)
			return;
		// The float draw is truncated toward zero. For example, an emission range of 2 to 5 mostly
		// yields 2, 3 or 4, and yields 5 only when the draw lands exactly on 5.
		int Em = (int)Random.Range(particleSys.minEmission , particleSys.maxEmission);
		for (int i = 0 ; i < Em ; i++){
			particleSys.Emit(
							position,
							particleSys.worldVelocity,
							Random.Range(particleSys.minSize , particleSys.maxSize),
							Random.Range(particleSys.minEnergy , particleSys.maxEnergy),
							Color.white,
							Random.Range(0f,359f),
							particleSys.angularVelocity);
		}
	}
	public void EmitEnemy(Vector3 position){
		if (particleSysE == null)
			return;
		int Em = (int)Random.Range(particleSysE.minEmission , particleSysE.maxEmission);
		for (int i = 0 ; i < Em ; i++){
			particleSysE.Emit(
							position,
							particleSysE.worldVelocity,
							Random.Range(particleSysE.minSize , particleSysE.maxSize),
							Random.Range(particleSysE.minEnergy , particleSysE.maxEnergy),
							Color.white,
							Random.Range(0f,359f),
							particleSysE.angularVelocity);
		}
	}

}
public class IconList : MonoBehaviour{
	public int ID = 0;
	public string path;
	public string[] Icons;
}
/// <summary>
/// Caches the main camera's FingerControlMainMenu for static access while the scene lives.
/// </summary>
public class MainMenuControl : MonoBehaviour {
	public static FingerControlMainMenu finger;

	void Awake () {
		finger = Camera.main.GetComponent<FingerControlMainMenu>();
	}

	void OnDestroy () {
		finger = null;
	}
}
public class MonsterCreator : MonoBehaviour {
	public GameObject DefaultModelTarget;
	/// <summary>
	/// Slot indices are shared across ani, DataID, PreCreate, isNPC and PreAI. The starting length
	/// of ani and DataID comes from TotalMonsNum when the component is constructed.
	/// </summary>
	public Animation[] ani = new Animation[TotalMonsNum];
	public int[] DataID = new int[TotalMonsNum];
	public static MonsterCreator creator;
	StartGame game ;
	int count = 0 ;
	public static int TotalMonsNum = 0;
	
	MonsterAI[] PreAI ;

	GameObject[] PreCreate;
	bool[] isNPC ;
	
	void Start () {
		creator = this;
		if (creator == null) {
			Debug.LogWarning(" Old Scene");
		}

		// Slot 4 of ChaData.ChaRoot parents the non-NPC monsters. The code reuses a scene object
		// named "Monsters" or creates one.
		if (ChaData.ChaRoot[4] == null) {
			GameObject s = GameObject.Find("Monsters");
			if (s == null) {
				ChaData.ChaRoot[4] = new GameObject ("Monsters").transform;
			}else {
				ChaData.ChaRoot[4] = s.transform ;
			}
		}
	}
	/// <summary>
	/// Always returns the single target 0, whatever the ID.
	/// </summary>
	public static int[] getEnemysTarget(int ID){
		int[] target = new int[1];
		target[0] = 0 ;

		return target;
	}
	/// <summary>
	/// Needs CreatePreModels to have filled PreCreate, isNPC and PreAI first. The clone is placed
	/// at the spawn point's x and z with y set to 0, plays an optional birth effect and then waits
	/// out any pause.
	/// </summary>
	public IEnumerator MonsterSpawn (MonsterSpawnData data , int count , bool go) {
		
		GameObject copy = null ;
		copy = (GameObject)Instantiate(PreCreate[data.intMonsterID]);
		copy.SetActive(true) ;

		EnemyControl enemyControl = copy.GetComponent<EnemyControl>();

		if (enemyControl != null ) {
			enemyControl.EnemyCreatorSetter () ;
		}

		if (isNPC[data.intMonsterID]) {
			copy.transform.parent = ChaData.ChaRoot[5] ;
		}else {
			copy.transform.parent = ChaData.ChaRoot[4] ;
		}

		copy.transform.position = new Vector3(data.transform.position.x , 0 ,data.transform.position.z) ;
		copy.transform.rotation = data.transform.rotation ;
		

		if (data.booBornEffect == true) {
			if (data.intEffectID == 0) {
				yield return StartCoroutine ( effect2 (copy) );
			}else {
				yield return StartCoroutine ( effect3 (copy) );
			}
		}
		// Polls every 0.3 seconds while a pause is being attempted.
		while (StateControl.tryPause) {
			yield return new WaitForSeconds (0.3f);
		}
		// When go is set and play has stopped during the waits, the clone is discarded before any
		// AI is attached.
		if (StateControl.isPlaying == false && go) {
			Destroy (copy);
			yield break;
		}

		AIDefault AIa = null;
		if(isNPC[data.intMonsterID]){
			AINPC npcAI = copy.AddComponent<AINPC>();
			npcAI.SetAI(-1,-1);
			AIa = npcAI;
			ButtonTest.SetNPCHpBar(copy.GetComponent<CharaControl>(),ButtonTest.BossHpBarWidth * ButtonTest.BossHpBarPreWidth , ButtonTest.BossHpBarHeight * ButtonTest.BossHpBarPreHeight);
			
			// An NPC notifies the spawn point right away, while a monster defers that notice to
			// its DeadTrigger.
			data.SendMessage("Spawn" , count , SendMessageOptions.DontRequireReceiver);



		}else {
			AIMonsterNew monsterAI = copy.AddComponent<AIMonsterNew>();
			monsterAI.SetAI(PreAI[data.intMonsterID]);
			AIa = monsterAI;
			
			CharaControl cha = copy.GetComponent<CharaControl>();
			ButtonTest.SetBossHpBar(cha , ButtonTest.BossHpBarWidth * ButtonTest.BossHpBarPreWidth , ButtonTest.BossHpBarHeight * ButtonTest.BossHpBarPreHeight);
			
			DeadTrigger trigger = copy.AddComponent<DeadTrigger>();
			trigger.tar = data.gameObject;
			trigger.data = count ;
			trigger.func = "Spawn" ;
			
			cha.SetAllCollider(true);
		}


		if (go){
			AIa.Go(true);
		}
	}
	
	/// <summary>
	/// Builds a template from the default model, with a copy of the animated model placed under
	/// targetModel. A BadGuy typeID of 2 marks the slot as an NPC. Each of the four AI skill IDs
	/// whose AddSkillID returns a slot of 0 or more gets a skill object parented under the copy.
	/// This needs game, which CreatePreModels sets.
	/// </summary>
	public GameObject CreateMonster (int ID) {
		GameObject copy = (GameObject)Instantiate(DefaultModelTarget);
		ChasDefault cha ;


		cha = copy.GetComponent<ChasDefault>() ;
		Animation pre = (Animation)Instantiate(ani[ID]);
		pre.transform.parent = cha.targetModel ;
		pre.transform.localPosition = Vector3.zero ;
		pre.transform.localRotation = Quaternion.identity ;
		
		// The running count keeps template names distinct.
		copy.name = ani[ID].name + count ;


		EnemyControl enemy = copy.AddComponent<EnemyControl>() ;
		
		BadGuy BadDataT = BadGuyTable.get_BadGuy(DataID[ID]) ;
		
		enemy.level = BadDataT.level ;

		if (BadDataT.typeID == 2) {
			enemy.job = ChaData.Job.NPC ;
			isNPC[ID] = true;
		}else {
			enemy.job = ChaData.Job.Monster ;
			isNPC[ID] = false;
		}

		
		enemy.ID = DataID[ID] ;
		
		enemy.SetChara(BadDataT,pre,false,cha);
		
		
		cha.soundController.Sound[0] = GetSound.GetBadGuySound(SoundList.BadList[BadDataT.soundID].MoveSound);
		cha.soundController.Sound[1] = GetSound.GetBadGuySound(SoundList.BadList[BadDataT.soundID].AtkSound);
		cha.soundController.Sound[2] = GetSound.GetBadGuySound(SoundList.BadList[BadDataT.soundID].CritSound);
		cha.soundController.Sound[3] = GetSound.GetBadGuySound(SoundList.BadList[BadDataT.soundID].HitSound);
		cha.soundController.Sound[4] = GetSound.GetBadGuySound(SoundList.BadList[BadDataT.soundID].DeadSound);
		cha.soundController.Sound[5] = GetSound.GetBadGuySound(SoundList.BadList[BadDataT.soundID].ChangeSound);
		
		count ++ ;
		
		enemy.Skills = new SkillData[4] ;
		
		PreAI[ID] = MonsterAITable.get_MonsterAI(BadDataT.AIID);

		int s = -1;
		
		s = enemy.AddSkillID(PreAI[ID].HPSkill1ID);
		if (s >= 0){
			enemy.Skills[s] = game.GetActiveSkill(PreAI[ID].HPSkill1ID , enemy);
			enemy.Skills[s].transform.parent = copy.transform;
			enemy.Skills[s].transform.localPosition = Vector3.zero;
		}
		s = enemy.AddSkillID(PreAI[ID].HPSkill2ID);
		if (s >= 0){
			enemy.Skills[s] = game.GetActiveSkill(PreAI[ID].HPSkill2ID , enemy);
			enemy.Skills[s].transform.parent = copy.transform;
			enemy.Skills[s].transform.localPosition = Vector3.zero;
		}
		s = enemy.AddSkillID(PreAI[ID].RandomSkill1ID);
		if (s >= 0){
			enemy.Skills[s] = game.GetActiveSkill(PreAI[ID].RandomSkill1ID , enemy);
			enemy.Skills[s].transform.parent = copy.transform;
			enemy.Skills[s].transform.localPosition = Vector3.zero;
		}
		s = enemy.AddSkillID(PreAI[ID].RandomSkill2ID);
		if (s >= 0){
			enemy.Skills[s] = game.GetActiveSkill(PreAI[ID].RandomSkill2ID , enemy);
			enemy.Skills[s].transform.parent = copy.transform;
			enemy.Skills[s].transform.localPosition = Vector3.zero;
		}
		
		enemy.SetSkill();
		
		return copy;
	}
	
	public IEnumerator effect1 (GameObject copy , float height) {
		EffectManager.Show (7 , copy.transform , Vector3.zero , true ) ;
		iTween.MoveFrom(copy, copy.transform.position - Vector3.up * height , 2f) ;
		yield return new WaitForSeconds (2.1f);
	}
	/// <summary>
	/// Pops the monster from zero scale to its local scale times the Monsters root's x scale. It
	/// starts after 0.5 seconds and takes 0.4 seconds. effect3 does the same with a different
	/// effect and a 4.5-second wait.
	/// </summary>
	public IEnumerator effect2 (GameObject copy ) {
		EffectManager.Show (7 , copy.transform , Vector3.zero , true ) ;
		Vector3 scaleNow = copy.transform.localScale * ChaData.ChaRoot[4].localScale.x;
		copy.transform.localScale = Vector3.zero;
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo(copy, scaleNow, 0.4f);
		yield return new WaitForSeconds (0.5f);
	}
	public IEnumerator effect3 (GameObject copy ) {
		EffectManager.Show (56 , copy.transform , Vector3.zero , true ) ;
		Vector3 scaleNow = copy.transform.localScale * ChaData.ChaRoot[4].localScale.x;
		copy.transform.localScale = Vector3.zero;
		yield return new WaitForSeconds (4.5f);
		iTween.ScaleTo(copy, scaleNow, 0.4f);
		yield return new WaitForSeconds (0.5f);
	}
	
	/// <summary>
	/// Parks one inactive template per slot under "PreMons" at z = -500, building one every 0.1
	/// seconds. Afterwards game and ani are dropped, so CreateMonster can only run during this
	/// loop.
	/// </summary>
	public IEnumerator CreatePreModels () {
		
		GameObject PreMons = new GameObject ("PreMons") ;
		PreMons.transform.position = Vector3.forward * (-500);
		PreCreate = new GameObject[ani.Length];
		isNPC = new bool[ani.Length];
		PreAI = new MonsterAI[ani.Length];
		game = StartGame.Instance ;

		for (int i = 0 ; i < PreCreate.Length ; i++) {
			PreCreate[i] = CreateMonster (i);
			PreCreate[i].transform.position = Vector3.forward * (-500) + Vector3.right * 5;
			PreCreate[i].transform.parent = PreMons.transform;
			PreCreate[i].SetActive(false);
			yield return new WaitForSeconds(0.1f);
		}
		game = null;
		ani = null;
	}

	void OnDestroy () {
		creator = null;
	}
	
}
/// <summary>
/// Set up by MonsterSpawn to send the spawn count back to the spawn point's "Spawn" handler.
/// Nothing is sent when tar is null.
/// </summary>
public class DeadTrigger : MonoBehaviour {
	public GameObject tar;
	public int data;
	public string func = "";
	public void ForceDeadTrigger() {
		if (tar != null) {
			tar.SendMessage (func , data , SendMessageOptions.DontRequireReceiver);
		}
	}
}
