/*
 * Sets up a battle. Awake finds or creates the character roots and notes whether a LevelLoader
 * exists. The Start coroutine loads the stage scene additively (except in a test scene), builds
 * the party, waits for the monster templates, then starts StateControl at area 0 or at the retry
 * area. BuildParty makes each team member a PCControl through CreatePC, which picks a model by
 * class level and applies battle stats, sounds, packed active skills and AI. The retry values are
 * reset to -1 after use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 戰鬥場景的開始：讀入關卡，依存檔的隊伍建立角色(模型、數值、技能、AI、血條)，
/// 建立怪物樣板，從第一個區域(重試時從到達的區域)開始
/// </summary>
public class StartGame : MonoBehaviour
{
	public static StartGame Instance;

	/// <summary>不經由LevelLoader、直接開啟的測試場景(關卡已在場景中)</summary>
	public static bool isTestScene = false;

	/// <summary>重試時開始的區域，-1為重新開始</summary>
	public static int RetryStart = -1;
	/// <summary>重試時已得到的經驗值</summary>
	public static int RetryExp = -1;

	/// <summary>角色樣板(含ChasDefault、CharaAnimation)</summary>
	public GameObject DefaultModelTarget;

	void Awake()
	{
		Instance = this;
		// With no LevelLoader instance the scene was opened directly, and Start skips loading the
		// stage scene.
		isTestScene = LevelLoader.instance == null;

		ChaData.ChaRoot = new Transform[ChaData.PlayersLayer.Length + 2];
		ChaData.ChaRoot[PlayerData.playerID] = FindOrCreateRoot(ChaData.rootCharaName);
		ChaData.ChaRoot[5] = FindOrCreateRoot("NPCs");
	}

	void OnDestroy()
	{
		Instance = null;
	}

	private static Transform FindOrCreateRoot(string rootName)
	{
		GameObject root = GameObject.Find(rootName);
		if (root == null)
			root = new GameObject(rootName);
		return root.transform;
	}

	IEnumerator Start()
	{
		if (!isTestScene)
		{
			Application.LoadLevelAdditive(LevelLoader.instance.stageName);
			// An additive load only takes effect at a later frame, so one frame is waited before
			// the stage's objects are used.
			yield return null;
		}

		//過關金幣的加成：購買雙倍金幣時加倍(GUIGameClear乘以ClearCashBoost + 1，重玩已過的關卡時PlayerData.SetPassedMap減半)
		StateControl.ClearCashBoost = PlayerData.GoldDoubleFlag ? 1.0f : 0.0f;
		BuildParty();

		if (MonsterCreator.creator != null)
		{
			yield return StartCoroutine(MonsterCreator.creator.CreatePreModels());
		}

		bool isRetry = RetryStart >= 0;
		// A retry passes its start area, the exp already earned and true; otherwise area 0, 0 exp
		// and false.
		StateControl.setStart(isRetry ? RetryStart : 0, isRetry ? RetryExp : 0, isRetry);
		for (int i = 0; i < ChaData.charaControls.Length; i++)
		{
			ChaData.charaControls[i].hpBar.HPSet(ChaData.charaControls[i]);
		}

		if (LevelLoader.instance != null)
		{
			LevelLoader.instance.LoadingValue = 1.0f;
			LevelLoader.instance.loading.Hide(true);
		}
		StateControl.AreaStart();
		// Cleared so that a later battle not started as a retry begins from the start.
		RetryStart = -1;
		RetryExp = -1;
	}

	/// <summary>
	/// 依隊伍建立角色
	/// </summary>
	void BuildParty()
	{
		int[] team = PlayerData.GetTeamPCsID();
		ChaData.charaControls = new PCControl[team.Length];
		ChaData.ControlsPreNum = new int[team.Length];
		for (int i = 0; i < team.Length; i++)
		{
			ChaData.charaControls[i] = CreatePC(team[i], i);
			// ControlsPreNum starts as the plain party order 0, 1, 2 and so on.
			ChaData.ControlsPreNum[i] = i;
		}

		// Every heal slot is first reset to -1. Priests then fill the slots in party order until
		// the slots run out: with three slots, priests at party slots 1 and 3 give 1, 3, -1.
		int healer = 0;
		for (int i = 0; i < ChaData.HealChasNum.Length; i++)
		{
			ChaData.HealChasNum[i] = -1;
			ChaData.HealChasTarget[i] = -1;
		}
		for (int i = 0; i < team.Length && healer < ChaData.HealChasNum.Length; i++)
		{
			if (ChaData.charaControls[i].job == ChaData.Job.Priest)
			{
				ChaData.HealChasNum[healer] = i;
				healer++;
			}
		}
	}

	PCControl CreatePC(int pcIndex, int chaIndex)
	{
		PC pc = PlayerData.PCList[pcIndex];
		GoodGuy goodGuy = GoodGuyTable.get_GoodGuy(pc.ChaID);

		// Clones the template under the players' root, named after the template plus the party
		// slot.
		GameObject copy = (GameObject)Instantiate(DefaultModelTarget);
		copy.name = DefaultModelTarget.name + chaIndex;
		copy.transform.parent = ChaData.ChaRoot[PlayerData.playerID];
		ChasDefault links = copy.GetComponent<ChasDefault>();

		int modelID = goodGuy.modelID;
		// The highest class reached wins because the third class is checked first. With class
		// levels 20 and 40, level 45 uses the third model, level 25 the second and level 10 the
		// base.
		if (pc.Level >= goodGuy.thirdClassLevel)
			modelID = goodGuy.thirdClassModelID;
		else if (pc.Level >= goodGuy.secondClassLevel)
			modelID = goodGuy.secondClassModelID;
		Animation model = (Animation)Instantiate(GoodGuyModelListStr.GetAnimation(modelID));
		model.transform.parent = links.targetModel;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;

		PCControl control = copy.AddComponent<PCControl>();
		control.PCID = pcIndex;
		control.ChaID = chaIndex;
		control.level = pc.Level;
		//升級時轉職的等級與模型(GUIGameClear)
		control.ClassChangeLV[0] = goodGuy.secondClassLevel;
		control.ClassChangeLV[1] = goodGuy.thirdClassLevel;
		control.ClassChangeModel[0] = goodGuy.secondClassModelID;
		control.ClassChangeModel[1] = goodGuy.thirdClassModelID;
		control.PCIcon = GetIcon.GetPCIcon(goodGuy.iconID);
		control.SetChara(goodGuy, model, false, links);
		SetBattleStatus(control, pc, goodGuy);

		// Sound slots 0 to 5 hold the move, attack, crit, hit, dead and change sounds, in that
		// order.
		Sounds sounds = SoundList.GoodList[goodGuy.soundID];
		control.sound.Sound[0] = GetSound.GetGoodGuySound(sounds.MoveSound);
		control.sound.Sound[1] = GetSound.GetGoodGuySound(sounds.AtkSound);
		control.sound.Sound[2] = GetSound.GetGoodGuySound(sounds.CritSound);
		control.sound.Sound[3] = GetSound.GetGoodGuySound(sounds.HitSound);
		control.sound.Sound[4] = GetSound.GetGoodGuySound(sounds.DeadSound);
		control.sound.Sound[5] = GetSound.GetGoodGuySound(sounds.ChangeSound);

		//技能欄依序放入帶著的技能(空的欄位不留空位：戰鬥的技能視窗逐欄讀取0~技能數-1)
		int skillNum = 0;
		// Skills are packed without gaps: active IDs 5, -1, 8 fill Skills[0] and Skills[1] with 5
		// and 8. Negative IDs and skills that could not be built are skipped, and filling stops
		// once control.Skills is full.
		for (int i = 0; i < pc.ActiveSkills.Length && skillNum < control.Skills.Length; i++)
		{
			if (pc.ActiveSkills[i] < 0)
				continue;
			SkillData skill = GetActiveSkill(pc.ActiveSkills[i], control);
			if (skill == null)
				continue;
			//被動技能對技能冷卻的增減(同技能選單HeroSkillMenuManager.SetSkillCoolDownInfo)
			foreach (int passiveID in pc.PassiveSkills)
			{
				PassiveSkill passive = PassiveSkillTable.get_PassiveSkill(passiveID);
				// Every passive whose target list contains this skill ID adds its
				// addSkillReloadTime, so several such passives stack.
				if (passive != null && passive.skillCoolDownTarget != null && System.Array.IndexOf(passive.skillCoolDownTarget, pc.ActiveSkills[i]) >= 0)
					skill.ReloadTime += passive.addSkillReloadTime;
			}
			skill.transform.parent = copy.transform;
			skill.transform.localPosition = Vector3.zero;
			control.Skills[skillNum++] = skill;
		}
		control.SetSkill();

		//AIPC.SetAI依戰鬥中的攻擊力(GAME_Atk)決定敵人，先以戰鬥數值重設角色
		control.ResetChara(false);
		AIPC ai = copy.AddComponent<AIPC>();
		ai.SetAI(goodGuy.autoAIRadius, -1);
		return control;
	}

	/// <summary>
	/// 角色在戰鬥中的數值：等級成長、穿戴裝備與被動技能的加成
	/// </summary>
	static void SetBattleStatus(PCControl control, PC pc, GoodGuy goodGuy)
	{
		// Base value plus growth per level: hp 100 with hpUp 10 gives 150 at level 5, before any
		// bonuses.
		float hp = goodGuy.hp + pc.Level * goodGuy.hpUp;
		control.STA_Atk = goodGuy.atk + pc.Level * goodGuy.atkUp;
		control.STA_Def = goodGuy.def + pc.Level * goodGuy.defUp;

		List<IItemData> items = new List<IItemData>();
		List<IItemData> passives = new List<IItemData>();
		for (int i = 0; i < pc.EquipID.Length; i++)
		{
			// Negative IDs and IDs missing from the table are skipped; the same holds for passives
			// below.
			if (pc.EquipID[i] >= 0 && EquipmentTable.get_Equip(pc.EquipID[i]) != null)
				items.Add(EquipmentTable.get_Equip(pc.EquipID[i]));
		}
		for (int i = 0; i < pc.PassiveSkills.Length; i++)
		{
			if (pc.PassiveSkills[i] >= 0 && PassiveSkillTable.get_PassiveSkill(pc.PassiveSkills[i]) != null)
				passives.Add(PassiveSkillTable.get_PassiveSkill(pc.PassiveSkills[i]));
		}
		//裝備的經驗值加成(GUIGameClear乘以EXPBoost + 1)，與隊伍裝備的金幣加成(加入ClearCashBoost)
		foreach (Equipment equip in items)
		{
			control.EXPBoost += equip.AddEXP;
			StateControl.ClearCashBoost += equip.AddMoney;
		}
		items.AddRange(passives);

		// Flat bonuses from equipment and passives are added before the passive multipliers are
		// applied, so a 1.2 ATK passive also scales equipment attack: (50 + 10) * 1.2 = 72.
		foreach (IItemData item in items)
		{
			control.STA_Atk += item.AddAttack;
			control.STA_Def += item.AddProtect;
			control.STA_ASpd += item.AddAttackSpeed;
			control.STA_ARange += item.AddAttackRange;
			control.STA_MSpd += item.AddMoveSpeed;
			control.STA_Crit += item.AddCrit;
			control.STA_CritD += item.AddCritDamage;
			control.STA_Reg += item.AddREG;
			control.STA_Pow += item.AddPOW;
			control.STA_Wgt += item.AddWGT;
		}
		foreach (IItemData skill in passives)
		{
			// A factor of 0 or less means no change; a positive factor is used as a multiplier, so
			// 1.1 adds 10%.
			if (skill.PercentHP > 0f) hp *= skill.PercentHP;
			if (skill.PercentATK > 0f) control.STA_Atk *= skill.PercentATK;
			if (skill.PercentDEF > 0f) control.STA_Def *= skill.PercentDEF;
		}
		// Truncated to an int, so 150.9 becomes 150.
		control.STA_MaxHp = (int)hp;
	}

	/// <summary>
	/// 建立角色的主動技能：技能物件取自SkillList中與技能effectID同名者，數值取自主動技能表
	/// </summary>
	public SkillData GetActiveSkill(int skillID, CharaControl chara)
	{
		// Returns null when the ID is missing from the table or no SkillList model matches its
		// effectID; CreatePC skips the slot in that case.
		ActiveSkill activeSkill = ActiveSkillTable.get_ActiveSkill(skillID);
		if (activeSkill == null)
			return null;

		GameObject prefab = null;
		GameObject skillListObject = GameObject.Find(SkillList.GameObjectName);
		if (skillListObject != null)
		{
			foreach (GameObject model in skillListObject.GetComponent<SkillList>().ModelList)
			{
				// Matched by exact GameObject name, and the first match is used.
				if (model != null && model.name == activeSkill.effectID)
				{
					prefab = model;
					break;
				}
			}
		}
		if (prefab == null)
		{
			Debug.LogWarning("Skill " + activeSkill.effectID + " not found in " + SkillList.GameObjectName);
			return null;
		}

		// Spawned at the character's position and rotation. The name is reset to the prefab's,
		// dropping the "(Clone)" suffix Unity adds, and CreatePC later reparents the copy under
		// the character.
		GameObject copy = (GameObject)Instantiate(prefab, chara.trans.position, chara.trans.rotation);
		copy.name = prefab.name;
		SkillData data = copy.GetComponent<SkillData>();
		data.Icon = GetIcon.GetSkillIcon(activeSkill.iconID);
		data.ReloadTime = activeSkill.reloadTime;
		data.ReloadTimeNow = -1.0f;
		data.MoveSpeed = activeSkill.moveSpeed;
		data.AtkPercent = activeSkill.atkPercent;
		data.PowPercent = activeSkill.powPercent;
		data.DuringTime = activeSkill.duringTime;
		data.OurATKPercent = activeSkill.ourATKPercent;
		data.OurDEFPercent = activeSkill.ourDEFPercent;
		data.OurMOVPercent = activeSkill.ourMOVPercent;
		data.OurAPDPercent = activeSkill.ourAPDPercent;
		data.OurDISPercent = activeSkill.ourDISPercent;
		data.OurDRPercent = activeSkill.ourDRPercent;
		data.OurCritPercent = activeSkill.ourCritPercent;
		data.OurCritDPercent = activeSkill.ourCritDPercent;
		data.TarATKPercent = activeSkill.tarATKPercent;
		data.TarDEFPercent = activeSkill.tarDEFPercent;
		data.TarMOVPercent = activeSkill.tarMOVPercent;
		data.TarDRPercent = activeSkill.tarDRPercent;

		SkillReceiverDefault receiver = copy.GetComponent<SkillReceiverDefault>();
		// Only skills that have a SkillReceiverDefault are bound to the character here.
		if (receiver != null)
			receiver.SetSkill(chara);
		return data;
	}
}
