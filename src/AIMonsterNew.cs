/*
 * Drives one monster's combat behaviour. SetAI loads a MonsterAI record, Go switches it on, and
 * then Update runs every frame. Each frame it decays a hate value, checks HP thresholds for
 * escaping or swapping to another AI record, queues skills in a five-slot FIFO and fires the head,
 * and otherwise picks and attacks targets. Hits, rage shouts and team orders can take over the
 * target when the attacker's job hate beats HateNow. Coordination with the children of
 * ChaData.ChaRoot[4] goes through SendMessage, and OnDestroy undoes the speed and action-lock
 * changes made by coroutines.
 */
using System.Collections;
using UnityEngine;

public class AIMonsterNew:AIDefault {
	
	[HideInInspector]
	public EnemyControl control;
	
	
	
	#region monster AI values
	/// <summary>
	/// Seconds between the rolls for the two random skills in CheckSkill.
	/// </summary>
	private const float RandomSkillCheckTime = 5;
	
	private int AITarget;
	private float SelectTargetPercent;
	private float SelectRandomPercent;
	
	private float AutoSearchByTime = -1;
	private float AutoSearchSpeedUp = -1;
	private float AutoSearchResTime = -1;
	
	/// <summary>
	/// Indexed by the character's job cast to int; SetAI fills it from the record's per-role hate
	/// values.
	/// </summary>
	private float[] HateByJob = new float[11];
	/// <summary>
	/// Hate points lost per second in Update while isResHate is false; HateNow never drops below 0.
	/// </summary>
	private float HateReducesByS = 20;
	private float RandomSkillCheckTimeNow;
	private bool isResHate;
	/// <summary>
	/// Current hate; a new attacker only takes over the target when its job hate is strictly
	/// greater than this.
	/// </summary>
	private float HateNow;
	
	/// <summary>
	/// After SetAI these IDs are slot indexes into control.SkillID, and -1 disables the skill. HP
	/// skills fire once each, random skills have their own cooldowns.
	/// </summary>
	private int HPSkill1ID = 25;
	private float HPSkill1Percent = 0.8f;
	private bool HPSkill1Used;
	private int HPSkill2ID = 26;
	private float HPSkill2Percent = 0.5f;
	private bool HPSkill2Used;
	private int RandomSkill1ID = 27;
	private float RandomSkill1Percent = 0.1f;
	private float RandomSkill1CD = 15;
	private float RandomSkill1CDNow;
	private int RandomSkill2ID = 28;
	private float RandomSkill2Percent = 0.2f;
	private float RandomSkill2CD = 30;
	private float RandomSkill2CDNow;
	
	/// <summary>
	/// Skill queue of local slot indexes: -1 marks an empty slot, and index 0 is the next to fire.
	/// </summary>
	private int[] useSkill = new int[5];
	
	/// <summary>
	/// 0 makes CheckHPTrigger escape below EscapeHP. 1 ties escape to a leader's death, where
	/// EscapeTeamOrder 0 marks the leader and 1 a follower.
	/// </summary>
	private int EscapeCondition;
	private float EscapeTime = 3.5f;
	private float EscapeHP = 0.3f;
	private int EscapeTeamOrder = -1;
	private bool isEscape;
	
	/// <summary>
	/// Compared with the HP fraction (GAME_Hp/GAME_MaxHp) in CheckHPTrigger.
	/// </summary>
	private float AIChangeHP = 80;
	private int AIChangeID = 1;
	
	private float ShowLVUpAniPercent = 0.5f;
	private int SiegeTeamOrder = -1;
	
	private float ResistRageLoud;
	/// <summary>
	/// Product of the speed multipliers still applied by running SpeedUpByTime coroutines, so
	/// OnDestroy can divide them back out.
	/// </summary>
	private float SpeedUpApplied = 1f;
	private bool isShowingLVUp;
	#endregion
	

	void Awake() {
		ConsiderTime = 0;
		control = GetComponent<EnemyControl>();
	}
	
	/// <summary>
	/// When the active state changes, the target is cleared and moveTarget is pinned to the current
	/// position so the monster stops. Setting the random check time 2 seconds back makes the first
	/// random-skill roll come 3 seconds later instead of 5.
	/// </summary>
	public override void Go(bool act) {
		if (act!=isActive) {
			control.actionTarget = null;
			control.moveTarget = control.trans.position;
		}
		isActive = act;
		AIConsiderTime = ConsiderTime = 0;
		RandomSkillCheckTimeNow = Time.time - 2;
	}
	
	/// <summary>
	/// Ignored; configuration comes through the MonsterAI overloads below.
	/// </summary>
	public override void SetAI(float dis, int AITar) {
		
	}
	
	public void SetAI(MonsterAI data) {
		SetAI(data, true);
	}


	/// <summary>
	/// Leaves the AI inactive and not escaping, so Go must be called afterwards. Pass needResetData
	/// false to keep the character's HP, layer and legion, as the mid-fight AI swap in
	/// CheckHPTrigger does.
	/// </summary>
	public void SetAI(MonsterAI data, bool needResetData) {
		control.AI = this;
		autoDistance = data.SelectDistance;
		AITarget = data.SelectTargetEnemy;
		isEscape =
		isActive = false;
		EscapeCondition = data.EscapeCondition;
		EscapeTime = data.EscapeTime;
		EscapeHP = data.EscapeHP;
		EscapeTeamOrder = data.EscapeTeamOrder;
		AIChangeHP = data.AIChangeHP;
		AIChangeID = data.AIChangeID;
		ShowLVUpAniPercent = data.ShowLVUpAniPercent;
		SiegeTeamOrder = data.SiegeTeamOrder;
		
		SelectTargetPercent = data.SelectTargetPercent;
		SelectRandomPercent = data.SelectRandomPercent;
		
		HateByJob[0] = data.HateByKnight;
		HateByJob[6] = data.HateByPaladin;
		HateByJob[1] = data.HateByMelee;
		HateByJob[5] = data.HateByMelee;
		HateByJob[3] = data.HateByRange;
		HateByJob[2] = data.HateByRange;
		HateByJob[7] = data.HateByRange;
		HateByJob[8] = data.HateByMelee;
		HateByJob[9] = data.HateByRange;
		HateByJob[10] = data.HateByRange;
		HateReducesByS = data.HateReducesByS;
		
		AutoSearchByTime = data.AutoSearchByTime;
		AutoSearchSpeedUp = data.AutoSearchSpeedUp;
		AutoSearchResTime = data.AutoSearchResTime;
		ResistRageLoud = data.RageLoudResist;
		
		// Record skill IDs are translated to local slot indexes, so a skill the character lacks
		// becomes -1.
		HPSkill1ID = GetLocalSkillID(data.HPSkill1ID);
		HPSkill1Percent = data.HPSkill1Percent;
		HPSkill2ID = GetLocalSkillID(data.HPSkill2ID);
		HPSkill2Percent = data.HPSkill2Percent;
		RandomSkill1ID = GetLocalSkillID(data.RandomSkill1ID);
		RandomSkill1Percent = data.RandomSkill1Percent;
		RandomSkill1CD = data.RandomSkill1CD;
		RandomSkill2ID = GetLocalSkillID(data.RandomSkill2ID);
		RandomSkill2Percent = data.RandomSkill2Percent;
		RandomSkill2CD = data.RandomSkill2CD;
		
		RandomSkillCheckTimeNow = RandomSkill1CDNow = RandomSkill2CDNow = 0;
		isResHate = HPSkill1Used = HPSkill2Used = false;
		useSkill = new int[5];
		for (int i = 0; i < useSkill.Length; i++) {
			useSkill[i] = -1;
		}
		
		if (needResetData) {
			
			gameObject.layer = ChaData.MonsterLegionData[1];
			control.charaLegion = ChaData.MonsterLegionData[0];
			// Characters with positive attack get the monster enemy list, others the player one.
			if (control.STA_Atk > 0) {
				enemyType = ChaData.MonsterEnemys;
			}else{
				enemyType = ChaData.PlayerEnemys;
			}
			control.ResetChara(false);
			control.isControlable = true;
			control.isInvincible = false;
			SendMessage("HPSet", control, SendMessageOptions.DontRequireReceiver);
		}
		
		// Trigger colliders that are inside the main camera's viewport (0 to 1 on both axes) start
		// the area check.
		if (control.charaCollider.isTrigger) {
			Vector3 screenPos = Camera.main.WorldToViewportPoint(control.trans.position);
			if(screenPos.x >= 0 && screenPos.x <= 1 &&
			   screenPos.y >= 0 && screenPos.y <= 1)
				StartCoroutine(control.CheckIsInArea());
		}
	}
	
	/// <summary>
	/// Linear search through control.SkillID that returns the first matching slot, or -1.
	/// </summary>
	private int GetLocalSkillID(int ID) {
		for (int i = 0; i < control.SkillID.Length; i++) {
			if (control.SkillID[i] == ID) {
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Called every frame from Update, so the cooldowns tick down and may go negative. At most one
	/// skill is queued per call, and HP skill 1 is checked before skill 2. Example: with percent
	/// 0.8 and HP 75/100, 0.8 &gt;= 0.75 queues it. The used flag is set even if the queue refuses
	/// the ID.
	/// </summary>
	public bool CheckSkill() {
		RandomSkill1CDNow -= Time.deltaTime;
		RandomSkill2CDNow -= Time.deltaTime;
		if (HPSkill1ID >= 0 && HPSkill1Percent >= control.GAME_Hp/control.GAME_MaxHp && !HPSkill1Used) {
			HPSkill1Used = true;
			return AddUseSkill(HPSkill1ID);
		}
		
		if (HPSkill2ID >= 0 && HPSkill2Percent >= control.GAME_Hp/control.GAME_MaxHp && !HPSkill2Used) {
			HPSkill2Used = true;
			return AddUseSkill(HPSkill2ID);
		}
		
		if (Time.time >= RandomSkillCheckTimeNow + RandomSkillCheckTime) {
			RandomSkillCheckTimeNow = Time.time;
			
			// Skill 2 is rolled only when skill 1 was not chosen in this round.
			if (RandomSkill1ID >= 0 && (RandomSkill1CDNow <= 0) && GetRandom(RandomSkill1Percent)) {
				RandomSkill1CDNow = RandomSkill1CD;
				return AddUseSkill(RandomSkill1ID);
			}
			
			if (RandomSkill2ID >= 0 && (RandomSkill2CDNow <= 0) && GetRandom(RandomSkill2Percent)) {
				RandomSkill2CDNow = RandomSkill2CD;
				return AddUseSkill(RandomSkill2ID);
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Refuses an ID that is already queued or already readied on control. Otherwise it fills the
	/// first empty slot, and a full queue returns false.
	/// </summary>
	public bool AddUseSkill(int ID) {
		for (int i = 0; i < useSkill.Length; i++) {
			if (ID == useSkill[i] || ID == control.skillReadyNum) {
				return false;
			}
		}
		
		for (int i = 0; i < useSkill.Length; i++) {
			if (useSkill[i] < 0) {
				useSkill[i] = ID;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Fires the head only while no skill is readied on control. When OneSkillOneTime is set, a
	/// head skill marked NeedBlock waits while the legion already has a skill playing. After
	/// firing, the queue shifts left.
	/// </summary>
	public bool UseSkill() {
		if (useSkill[0] >= 0 && control.skillReadyNum < 0) {
			if (!ButtonTest.OneSkillOneTime || 
				!(SkillReceiverDefault.GetPlayingSkill(control.charaLegion) && control.Skills[useSkill[0]].NeedBlock)) {
				
				control.ActionSkill(useSkill[0]);
				
				for (int i = 0; i < useSkill.Length-1; i++) {
					useSkill[i] = useSkill[i+1];
				}
				useSkill[useSkill.Length-1] = -1;
				
				return true;
			}
		}
		return false;
	}
	
	private void CheckHPTrigger() {
		float HP = control.GAME_Hp/control.GAME_MaxHp;
		
		// isEscape is set inside StartEscape, so this check starts the escape only once.
		if (!isEscape && EscapeCondition == 0 && HP < EscapeHP) {
			StartCoroutine(StartEscape());
		}
		
		// Swaps in a fresh component configured from another record without resetting the
		// character, keeps the active state, and destroys this one, which runs OnDestroy.
		if (AIChangeID >= 0 && HP < AIChangeHP) {
			AIMonsterNew AIbackup = control.gameObject.AddComponent<AIMonsterNew>();
			AIbackup.SetAI(MonsterAITable.get_MonsterAI(AIChangeID), false);
			AIbackup.Go(isActive);
			Destroy(this);
		}
	}
	
	/// <summary>
	/// Waits while GetActionNow() is 3 or more, then moves 15 units away from the current area's
	/// centre on x. Escape is called after EscapeTime seconds.
	/// </summary>
	private IEnumerator StartEscape() {
		isEscape = true;
		EffectManager.Show(51, control.trans, (Vector3.up*2), false);
		while (control.GetActionNow() >= 3) {
			yield return new WaitForEndOfFrame();
		}
		if (control.trans.position.x > MapData.Areas[StateControl.AreaNow].position.x) {
			control.ActionMove(control.trans.position + Vector3.right*15);
		}else{
			control.ActionMove(control.trans.position - Vector3.right*15);
		}
		yield return new WaitForSeconds(EscapeTime);
		control.Escape();
		yield break;
	}
	
	/// <summary>
	/// Reached through SendMessage from a leader's OnDestroy.
	/// </summary>
	public void EscapeByLeaderDead() {
		if (EscapeCondition == 1 && EscapeTeamOrder == 1) {
			StartCoroutine(StartEscape());
		}
	}
	
	void Update() {
		if (!isActive) return;
		
		// Hate keeps decaying during an escape; only the steps after this line stop.
		if (!isResHate) HateNow = Mathf.Max(0f, HateNow-(HateReducesByS*Time.deltaTime));
		
		if (isEscape) return;
		
		
		CheckHPTrigger();
		
		CheckSkill();
		
		if (UseSkill()) return;
		
		
		// Heal-type AI re-targets every AIConsiderTime seconds. Other types re-target when idle
		// (GetActionNow() is 0), or every AutoSearchByTime seconds when that is positive.
		if (AITarget == AITarget_Heal && ConsiderTime + AIConsiderTime < Time.time) {
			ConsiderTime = Time.time;
			
			control.ActionAttack(GetTarget(AITarget, autoDistance));
		}else if (control.GetActionNow() == 0) {
			ConsiderTime = Time.time;
			
			control.ActionAttack(GetTarget());
			
			SendSiege();
		}else if (AutoSearchByTime > 0) {
			if (ConsiderTime + AutoSearchByTime < Time.time) {
				ConsiderTime = Time.time;
				
				CharaControl TargetMaked = GetTarget();
				
				if (TargetMaked != control.actionTarget) {
					// The effect is shown only when the periodic search picks a different target.
					EffectManager.Show(52, control.trans, (Vector3.up*2), false);
				}
				
				control.ActionAttack(TargetMaked);
				
				if (AutoSearchSpeedUp > 0) StartCoroutine(SpeedUpByTime(AutoSearchSpeedUp, 1.3f));
				if (AutoSearchResTime > 0) StartCoroutine(ResByTime(AutoSearchResTime));
				
				SendSiege();
				
			}
		}
	}
	
	/// <summary>
	/// Multiplies move speed by percent for up to time seconds. The loop ends early on the frame
	/// isAction turns from false to true, and the same factor is divided back out either way.
	/// </summary>
	private IEnumerator SpeedUpByTime(float percent, float time) {
		control.GAME_MSpd *= percent;
		SpeedUpApplied *= percent;
		float timeNow = 0;
		bool isaction = control.isAction;
		bool PreAct = control.isAction;
		
		while (timeNow < time) {
			timeNow += Time.deltaTime;
			
			PreAct = isaction;
			isaction = control.isAction;
			if (!PreAct && isaction) break;
			
			yield return new WaitForEndOfFrame();
		}
		
		control.GAME_MSpd /= percent;
		SpeedUpApplied /= percent;
	}
	
	/// <summary>
	/// While this runs, hate neither decays nor gets overridden by hits or rage shouts.
	/// </summary>
	private IEnumerator ResByTime(float time) {
		isResHate = true;
		float timeNow = 0;
		
		while (timeNow < time) {
			timeNow += Time.deltaTime;
			
			yield return new WaitForEndOfFrame();
		}
		
		isResHate = false;
	}
	
	public override void ChangeTargetByHit(CharaControl cha) {
		if (!cha || !isActive || isResHate) return;
		
		// Example: with HateNow 30, a hit from a job with hate 50 switches the target and raises
		// HateNow to 50.
		int checkHate = (int)cha.job;
		if (checkHate < 11 && checkHate >= 0) {
			if (HateByJob[checkHate] > HateNow) {
				control.actionTarget = cha;
				HateNow = HateByJob[checkHate];
				SendSiege();
			}
		}
	}
	
	public void ChangeTargetByRageLoud(CharaControl cha) {
		if (!cha || isResHate) return;
		
		// Rage-shout hate is scaled by ResistRageLoud, so resist 0.5 and job hate 80 compete as
		// 40. It only applies when the shouter's legion is in enemyType.
		if (ResistRageLoud*HateByJob[(int)cha.job] > HateNow) {
			for (int i = 0; i < enemyType.Length; i++) {
				if (enemyType[i] == cha.charaLegion) {
					EffectManager.Show(52, control.trans, (Vector3.up*2), false);
					HateNow = ResistRageLoud*HateByJob[(int)cha.job];
					control.actionTarget = cha;
					SendSiege();
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Only followers with SiegeTeamOrder 1 obey. They ignore isResHate and HateNow and take the
	/// order's target and its job hate.
	/// </summary>
	public void ChangeTargetByTeamOrder(CharaControl cha) {
		if (SiegeTeamOrder == 1) {
			for (int i = 0; i < enemyType.Length; i++) {
				if (enemyType[i] == cha.charaLegion) {
					EffectManager.Show(50, control.trans, (Vector3.up*2), false);
					control.actionTarget = cha;
					HateNow = HateByJob[(int)cha.job];
					return;
				}
			}
		}
	}
	
	public void SendSiege() {
		// The level-up animation and the siege broadcast exclude each other; only a failed
		// animation roll lets a leader (SiegeTeamOrder 0) with a target broadcast it.
		if (GetRandom(ShowLVUpAniPercent)) {
			SendMessage("AnimationLevelUp");
			StartCoroutine(CountShowLVUpTime());
		}else if(SiegeTeamOrder == 0 && control.actionTarget) {
			EffectManager.Show(50, control.trans, (Vector3.up*2), false);
			foreach (Transform trans in ChaData.ChaRoot[4].transform) {
				trans.SendMessage("ChangeTargetByTeamOrder", control.actionTarget, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Holds control.isAction true for 3.5 seconds; the flag lets OnDestroy release it early.
	/// </summary>
	private IEnumerator CountShowLVUpTime() {
		control.isAction = true;
		isShowingLVUp = true;
		yield return new WaitForSeconds(3.5f);
		control.isAction = false;
		isShowingLVUp = false;
	}
	
	/// <summary>
	/// A SelectTargetPercent roll picks the configured type, falling back to nearest when none is
	/// found. The SelectRandomPercent roll is made only if the first roll fails, and any remaining
	/// case picks nearest.
	/// </summary>
	public override CharaControl GetTarget(float dis) {
		if (GetRandom(SelectTargetPercent)) {
			CharaControl retTar = GetTarget(AITarget, dis);
			if (retTar != null) 
				return retTar;
			else 
				return GetTarget(AITarget_Nearest, dis);
		}else if (GetRandom(SelectRandomPercent)) {
			return GetTarget(AITarget_Random, dis);
		}else{
			return GetTarget(AITarget_Nearest, dis);
		}
	}
	
	public CharaControl GetTarget(int type, float dis) {
		Transform target = null;
		float distance = 999.9f;
		float distanceMaked;
		
		Transform[] Targets = ChaData.GetEnemys(enemyType);
		if (Targets.Length <= 0) return null;
		
		switch (type) {
		// Picks the lowest-HP target that is not at full HP. Distance is ignored, and this case
		// returns without updating HateNow.
		case AITarget_Heal:
			CharaControl healTarget = null;
			CharaControl CCMade;
			float HPMade = 999999f;
			foreach (Transform nTarget in Targets) {
				CCMade = nTarget.GetComponent<CharaControl>();
				if (CCMade != null && CCMade.GAME_Hp != CCMade.GAME_MaxHp && HPMade > CCMade.GAME_Hp) {
					HPMade = CCMade.GAME_Hp;
					healTarget = CCMade;
				}
			}
			return healTarget;
		
		case AITarget_Nearest:
			foreach (Transform nTarget in Targets) {
				distanceMaked = Vector3.Distance(control.trans.position, nTarget.position);
				// Only targets within dis plus the monster's collider radius count. Because of <=,
				// a tie goes to the later target in the list.
				if (distanceMaked > dis+control.colliderRadius) continue;
				if (distanceMaked <= distance) {
					target = nTarget;
					distance = distanceMaked;
				}
			}
			break;
		
		case AITarget_Priest:
			foreach (Transform nTarget in Targets) {
				distanceMaked = Vector3.Distance(control.trans.position, nTarget.position);
				if (distanceMaked > dis+control.colliderRadius) continue;
				if (distanceMaked <= distance && nTarget.GetComponent<CharaControl>().job == ChaData.Job.Priest) {
					target = nTarget;
					distance = distanceMaked;
				}
			}
			break;
		
		case AITarget_Magician:
			foreach (Transform nTarget in Targets) {
				distanceMaked = Vector3.Distance(control.trans.position, nTarget.position);
				if (distanceMaked > dis+control.colliderRadius) continue;
				if (distanceMaked <= distance && nTarget.GetComponent<CharaControl>().job == ChaData.Job.Magician) {
					target = nTarget;
					distance = distanceMaked;
				}
			}
			break;
		
		case AITarget_Archer:
			foreach (Transform nTarget in Targets) {
				distanceMaked = Vector3.Distance(control.trans.position, nTarget.position);
				if (distanceMaked > dis+control.colliderRadius) continue;
				if (distanceMaked <= distance && nTarget.GetComponent<CharaControl>().job == ChaData.Job.Archer) {
					target = nTarget;
					distance = distanceMaked;
				}
			}
			break;
		
		case AITarget_NPC:
			foreach (Transform nTarget in Targets) {
				distanceMaked = Vector3.Distance(control.trans.position, nTarget.position);
				if (distanceMaked > dis+control.colliderRadius) continue;
				if (distanceMaked <= distance && nTarget.GetComponent<CharaControl>().job == ChaData.Job.NPC) {
					target = nTarget;
					distance = distanceMaked;
				}
			}
			break;
		
		case AITarget_Random:
			// Random choice ignores distance.
			target = Targets[Random.Range(0, Targets.Length)];
			break;
		}

		
		// Choosing a target resets HateNow to that target's job hate.
		if (target) {
			CharaControl temp = target.GetComponent<CharaControl>();
			if (temp && (int)temp.job < 11 && (int)temp.job>=0) {
				HateNow = HateByJob[(int)temp.job];
			}
			return temp;
		}
		
		return null;
	}
	
	/// <summary>
	/// Divides out any active speed-ups and releases the level-up lock. A leader set for
	/// leader-death escape (EscapeCondition 1) also tells each child of ChaData.ChaRoot[4] to run
	/// EscapeByLeaderDead.
	/// </summary>
	void OnDestroy() {
		if (control) {
			if (SpeedUpApplied != 1f) control.GAME_MSpd /= SpeedUpApplied;
			if (isShowingLVUp) control.isAction = false;
		}
		if (EscapeCondition == 1 && EscapeTeamOrder == 0 && 
			ChaData.ChaRoot != null && ChaData.ChaRoot[4] != null) {
			foreach (Transform trans in ChaData.ChaRoot[4].transform) {
				trans.SendMessage("EscapeByLeaderDead", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
