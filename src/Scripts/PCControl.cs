/*
 * Drives a player-side character. SetChara copies a GoodGuy record's stats and sizes into
 * colliders, selection markers and the HP bar taken from a ChasDefault set, then destroys that
 * set. Attacks run as coroutines: each faces the captured target, plays the job's sound and
 * effect, then deals damage and drains life; in god mode SkillReceiverG drives the hit instead.
 * Hit either heals or damages, pushes back and triggers death. UseSkillEffect briefly slows global
 * time, using a counter shared by every instance so overlapping calls restore it only once.
 */
using UnityEngine;
using System.Collections;

public class PCControl : CharaControl
{
	public int PCID;
	public int ChaID = -1;
	public float PCIconXOff;
	
	public Texture PCIcon;
	
	public int[] ClassChangeLV = new int[2];
	public int[] ClassChangeModel = new int[2];
	
	public float EXPBoost;
	
	/// <summary>
	/// When false, pushes are ignored while the character is moving.
	/// </summary>
	public static bool PushBackWhenMove = false;
	
	/// <summary>
	/// While true, each attack step re-reads actionTarget; the crit combo clears it so all three
	/// steps strike the target captured when the combo started.
	/// </summary>
	private bool NeedSetPreActionTar = true;
	/// <summary>
	/// Static, so overlapping skill effects on different characters slow time once and restore it
	/// only when the last one ends.
	/// </summary>
	private static int UseSkillEffectCount = 0;

	#region Service_Function
	public override bool SetChara(GoodGuy cha, Animation ani, bool resetData,
		 ChasDefault links)
	{
		// A null record is replaced by a freshly constructed GoodGuy.
		if (cha == null)
		{
			cha = new GoodGuy();
		}
		isControlable = false;
		isInvincible = true;
		trans = links.trans;
		
		for (int i=0; i< prePos.Length; i++)
			prePos[i] = trans.position;
		
		charaCollider = links.charaCollider;
		charaAnimation = ani;
		
		hurtSoundPercent = cha.hitSoundPercent;
		STA_MaxHp = cha.hp;
		STA_Atk = cha.atk;
		STA_Def = cha.def;
		STA_ASpd = cha.aSpd;
		STA_ARange = cha.aRange;
		STA_MSpd = cha.move;
		STA_Crit = cha.crit;
		STA_CritD = cha.critD;
		STA_Reg = cha.reg;
		STA_Pow = cha.pow;
		STA_Wgt = cha.weight;
		UseSkillEffectCount = 0;
		STA_DrainBlood = 0;
		
		job = (ChaData.Job) cha.classID;
		switch (job)
		{
		case ChaData.Job.Archer:
			LongRangeShotEffect = EffectManager.Show(2, Vector3.zero);
			LongRangeShotEffect.gameObject.SetActive(false);
			break;
		case ChaData.Job.Magician:
			LongRangeShotEffect = EffectManager.Show(3, Vector3.zero);
			LongRangeShotEffect.gameObject.SetActive(false);
			break;
		case ChaData.Job.Princess:
 			LongRangeShotEffect = EffectManager.Show(EffectManager.Effect_Princess_Tri[0], Vector3.zero);
			LongRangeShotEffect.gameObject.SetActive(false);
			break;
		}
		
		ChaRigid = links.charaRigid;
		// centerHeight is half the body height in world units: a chaHeight of 2 at a Y scale of
		// 1.5 gives 1.5.
		centerHeight = (cha.chaHeight / 2) * trans.lossyScale.y;
		charaCollider.radius = cha.chaRadius;
		// The capsule is never shorter than its diameter: a radius of 0.5 with a chaHeight of 0.8
		// gives a height of 1.0, and the center is then raised by half that height plus 0.2.
		charaCollider.height = Mathf.Max(charaCollider.radius * 2, cha.chaHeight);
		charaCollider.center += Vector3.up *(charaCollider.height/2 + 0.2f);
		
		GoodGuyBodyLocation GGBL = charaAnimation.gameObject.GetComponent<GoodGuyBodyLocation>();
		if (GGBL != null && GGBL.bip01 != null)
		{
			fingerCollider[0] = links.fingerColliderTrans.gameObject;
			fingerCollider[0].layer = ChaData.PlayersLayer[PlayerData.playerID];
			links.fingerColliderTrans.transform.parent = GGBL.bip01;
			links.fingerCollider.size = new Vector3(cha.chaClickWidth, cha.chaClickHeight, cha.chaClickDepth);
			links.fingerCollider.center = new Vector3(0, cha.chaClickHeight/2, 0);
			links.fingerCollider.GetComponent<FingerColliderPoint>().tar = this;
		}
		
		colliderCenter = Vector3.zero;
		colliderRadius = charaCollider.radius * trans.lossyScale.x;
		
		BSPCollider = links.BSPCollider;
		links.BSPCollider.control = this;
		links.BSPColliderCapsule.height = cha.chaColliderRadius * 2;
		links.BSPColliderCapsule.radius = cha.chaColliderRadius;
		links.BSPColliderCapsule.center = Vector3.zero;
		
		sound = links.soundController;
		
		hpBar = links.hpBar;
		hpBar.YHeight = cha.chaHeight + 0.8f;
		hpBar.enabled = false;
		
		selectGreen = links.selectGreen;
		selectRed = links.selectRed;
		// The selection size scales with the body diameter: a radius of 0.5 gives a bar size of
		// 1.0 and a SelectSize of (1.3, 1.3, 1.3). The green and red markers start hidden at zero
		// scale.
		float TargetBarSize = cha.chaRadius*2.0f;
		SelectSize = new Vector3(TargetBarSize, 1.0f, TargetBarSize) * 1.3f;
		selectGreen.localScale = Vector3.zero;
		selectRed.localScale = Vector3.zero;
		links.shadow.localScale = SelectSize;
		
		fingerCollider[1] = links.SpherefingerColliderTrans.gameObject;
		fingerCollider[1].layer = ChaData.PlayersLayer[PlayerData.playerID];
		links.SpherefingerColliderTrans.localScale = new Vector3(TargetBarSize * 1.3f, TargetBarSize * 1.3f, TargetBarSize * 1.3f);
		fingerCollider[1].GetComponent<FingerColliderPoint>().tar = this;
		
		Ani = GetComponent<CharaAnimation>();
		Ani.SetAnimation(this);
		isSet = true;
		NeedSetPreActionTar = true;
		
		isGod = false;
		Destroy(links);
		
		if (GMCommand.GMCommandEnabled)
			SetGMBox(PCID);
		
	    SetShowFCBox();
	    
		if (resetData)
			ResetChara(false);
		return true;
	}
	
	public override bool SetChara(BadGuy cha, Animation ani, bool resetData,
		 ChasDefault links)
	{
		return false;
	}
	#endregion
	
	#region Action

	
	public override void HPRegenerate()
	{
		// GAME_Reg is the share of max HP regained per second, capped at max: a Reg of 0.01 with a
		// MaxHp of 500 and a 0.02 s frame adds 0.1 HP.
		GAME_Hp = Mathf.Min(GAME_Hp + GAME_Reg * GAME_MaxHp * Time.deltaTime, GAME_MaxHp);
		hpBar.HPChange();
	}
	public override IEnumerator AttackAnimationCrit()
	{
		// In god mode the crit plays as a single non-combo step (-1), awaited to its end.
		if (isGod == true)
			yield return StartCoroutine(AttackAnimation(true, -1));
		else
		{
			_preActionTarget = actionTarget;
			// The combo splits GAME_ASpd into three steps: a value of 1.5 gives 0.5 s between
			// steps, an animation speed of 0.65 and a hit delay of 0.375 s.
			float tempSpeed = GAME_ASpd / 3.0f; 
			Ani.SetAttackAnimationSpeed(tempSpeed* 1.3f);
			hitEffectDelay = tempSpeed * 0.75f;
			NeedSetPreActionTar = false;
			
			for (int i = 0; i < 3; i++)
			{
				// Each step runs as its own coroutine and is not awaited, so steps overlap. The
				// loop stops early once the target is gone or dead, this character dies, or it
				// leaves the attacking state.
				StartCoroutine(AttackAnimation(true, i));
				yield return new WaitForSeconds(tempSpeed);
				if (actionTarget == null  || GetActionNow() != (int) ActionState.Attacking || actionTarget.isDead == true || isDead == true)
					break;
			}
			
			// After the combo, the capture flag, animation speed and idle pose are restored and
			// isAction is cleared, because steps 0 and up don't clear it at their normal end.
			NeedSetPreActionTar = true;
			Ani.SetAttackAnimationSpeed();
			Ani.AnimationIdle();
			isAction = false;
		}
	}
	public override IEnumerator AttackAnimation(bool isCrit, int step)
	{
		//攻擊動畫
		isAction = true;
		float startAtking = Time.time;
		
		if (isCrit == true && isGod == false)
			Ani.AnimationAttackCrit(step);
		else
			Ani.AnimationAttack();
		
		if (this.NeedSetPreActionTar == true)
			_preActionTarget = actionTarget;
		
		if (_preActionTarget == null)
		{
			isAction = false;
			yield break;
		}
		trans.LookAt(_preActionTarget.trans);
		trans.rotation = Quaternion.Euler(0, trans.eulerAngles.y, 0);
		
		// In god mode SkillReceiverG brackets the hit with AttackStart, and with AttackEnd for the
		// melee jobs, Magician and Princess. The target is hit after hitEffectDelay, pushed along
		// the normalized direction from this character to it.
		if (isGod == true) 
		{
			SkillReceiverG.iSCritAtk = isCrit;
			switch (job)
			{
			case ChaData.Job.Knight:
			case ChaData.Job.Thief:
			case ChaData.Job.Dog:
			case ChaData.Job.Paladin:
			case ChaData.Job.MagicSword:
				sound.Play(1);
				SkillReceiverG.AttackStart(isCrit);
				yield return new WaitForSeconds(hitEffectDelay);
				if (_preActionTarget != null)
				{				
					_preActionTarget.Hit(this, GAME_Atk, GAME_Pow, 
					Vector3.Normalize(_preActionTarget.trans.position - trans.position),
					isCrit, GAME_CritD);
				}
				yield return new WaitForSeconds(hitEffectDelay);
				if (isGod == true) 
					SkillReceiverG.AttackEnd();
				break;
			case ChaData.Job.Archer:
			case ChaData.Job.Gunner:
			 		sound.Play(1);
					SkillReceiverG.AttackStart(isCrit);
					yield return new WaitForSeconds(hitEffectDelay * 1.0f);
					if (_preActionTarget != null)
					{				
						_preActionTarget.Hit(this, GAME_Atk, GAME_Pow,
						Vector3.Normalize(_preActionTarget.trans.position - trans.position),
						isCrit, GAME_CritD);
					}
					yield return new WaitForSeconds(hitEffectDelay);
					break;
				case ChaData.Job.Magician:
				case ChaData.Job.Princess:
					sound.Play(1);
					SkillReceiverG.AttackStart(isCrit);
					yield return new WaitForSeconds(hitEffectDelay);
					if (_preActionTarget != null)
					{				
						_preActionTarget.Hit(this, GAME_Atk, GAME_Pow, 
						Vector3.Normalize(_preActionTarget.trans.position - trans.position),
						isCrit, GAME_CritD);
					}
					yield return new WaitForSeconds(hitEffectDelay);
					if (isGod == true) 
						SkillReceiverG.AttackEnd();
					break;
				case ChaData.Job.Priest:
					sound.Play(1);
					SkillReceiverG.PrePlay();
					SkillReceiverG.AttackStart(isCrit);
					yield return new WaitForSeconds(hitEffectDelay * 1.5f);
					
					// The Priest instead applies Hit(GAME_Atk) to every entry of
					// ChaData.charaControls, after one and a half hit delays.
					for (int e = 0; e < ChaData.charaControls.Length; e ++)
						ChaData.charaControls[e].Hit(GAME_Atk);
					
					yield return new WaitForSeconds(hitEffectDelay * 0.5f);
					break;
				default:
					sound.Play(1);
					break;
				}

		 		if (_preActionTarget == null || _preActionTarget.isDead == true)
				{
					isAction = false;
					yield break;
				}
				
				// Life drain restores a share of attack, multiplied by CritD on a crit: an Atk of
				// 100 with a DrainBlood of 0.1 gives 10 HP, or 20 with a CritD of 2. HP is capped
				// at max.
				if (GAME_DrainBlood > 0)
				{
					if (isCrit == true)
						GAME_Hp += GAME_Atk * GAME_CritD * GAME_DrainBlood ;
					else
						GAME_Hp += GAME_Atk * GAME_DrainBlood ;
					if (GAME_Hp > GAME_MaxHp) GAME_Hp = GAME_MaxHp;
				}
		}
		else
		{
			// Outside god mode each job times its own sound and effect. A step of 0 or more
			// indexes the job's combo effect table, while a negative step is the non-combo attack.
			switch (job)
			{
			//要特效需要延遲再來丟的在這邊製作特效
			case ChaData.Job.Knight :
				sound.Play(1);
				yield return new WaitForSeconds(hitEffectDelay);
				if (step >= 0 )
					EffectManager.Show(EffectManager.Effect_Knight_Tri[step], trans, Vector3.zero, true);
				break;
			case ChaData.Job.Thief :
				sound.Play(1);
				yield return new WaitForSeconds(hitEffectDelay);
				if (step >= 0 )
					EffectManager.Show(EffectManager.Effect_Thief_Tri[step], trans, Vector3.zero, true);
				break;
			case ChaData.Job.Archer :
				yield return new WaitForSeconds(0.3f * atkAniLength);
				// Step 0 uses the same plain shot as the non-combo attack; only steps 1 and up use
				// the Archer effect table.
				if (step > 0)
					yield return StartCoroutine(
					LongRangeShotAni(EffectManager.Effect_Archer_Tri[step], Vector3.up * trans.localScale.y , Vector3.up * trans.localScale.y, 2000));
				else
					yield return StartCoroutine(
					LongRangeShotAni(Vector3.up * trans.localScale.y, 
					Vector3.up * trans.localScale.y, 2000));
				
				break;
			case ChaData.Job.Magician :
				yield return new WaitForSeconds(0.2f * atkAniLength);
				if (_preActionTarget != null)
				{
					// Step 0 or below fires a plain shot and step 1 fires an effect shot; step 2
					// shows its effect directly on the target with no projectile.
					if (step <= 0)
						yield return StartCoroutine(
						LongRangeShotAni(Vector3.up * centerHeight, Vector3.up * _preActionTarget.centerHeight, 1800));
					else
					{
						if (step < 2)
							yield return StartCoroutine(
							LongRangeShotAni(EffectManager.Effect_Magician_Tri[step], Vector3.up * centerHeight, Vector3.up * _preActionTarget.centerHeight, 1800));
						else
						{
							EffectManager.Show(EffectManager.Effect_Magician_Tri[step], _preActionTarget.trans, Vector3.zero, true);
							sound.Play(1);
						}
					}
				}
				break;
			case ChaData.Job.Priest :
				if (_preActionTarget != null)
				{
					if (step >= 0)
					EffectManager.Show(EffectManager.Effect_Priest_Tri[step], _preActionTarget.trans);
					else
					EffectManager.Show(4, _preActionTarget.trans);
				}
				sound.Play(1);
				yield return new WaitForSeconds(hitEffectDelay);
				break;
			case ChaData.Job.Dog :
				sound.Play(1);
				yield return new WaitForSeconds(hitEffectDelay);
				if (step >= 0 )
					EffectManager.Show(EffectManager.Effect_Dog_Tri[step], trans, Vector3.zero, true);
				break;	
			case ChaData.Job.Paladin :
				sound.Play(1);
				yield return new WaitForSeconds(hitEffectDelay);
				if (step >= 0 && step < 2)
					EffectManager.Show(EffectManager.Effect_Paladin_Tri[step], trans, Vector3.zero, true);
				else if (step == 2 && _preActionTarget != null)
					EffectManager.Show(EffectManager.Effect_Paladin_Tri[step], _preActionTarget.trans, Vector3.zero, true);
				break;
			case ChaData.Job.Princess :
				yield return new WaitForSeconds(0.2f * atkAniLength);
				if (_preActionTarget != null)
				{
					if (step < 2)
						yield return StartCoroutine(
						LongRangeShotAni(Vector3.up * centerHeight, Vector3.up * _preActionTarget.centerHeight, 1800));
					else
					{
						EffectManager.Show(EffectManager.Effect_Princess_Tri[step], _preActionTarget.trans, Vector3.zero, true);
						sound.Play(1);
					}
				}
				break;
			case ChaData.Job.MagicSword:
				sound.Play(1);
				yield return new WaitForSeconds(hitEffectDelay);
				if (step >= 0 )
					EffectManager.Show(EffectManager.Effect_MagicSword_Tri[step], trans, Vector3.zero, true);
				break;
			case ChaData.Job.Gunner :
				sound.Play(1);
				yield return new WaitForSeconds(0.2f * atkAniLength);
				if (step >= 0 )
					EffectManager.Show(EffectManager.Effect_Gunner_Tri[step], trans, Vector3.zero, true);
				else
					EffectManager.Show(63, trans, Vector3.zero, true);
				break;
			default:
				sound.Play(1);
				break;
			}
			
	 		if (_preActionTarget == null || _preActionTarget.isDead == true)
			{
				isAction = false;
				yield break;
			}
			
			Attack(1, 1, _preActionTarget, isCrit);
			if (GAME_DrainBlood > 0)
			{
				if (isCrit == true)
					GAME_Hp += GAME_Atk * GAME_CritD * GAME_DrainBlood ;
				else
					GAME_Hp += GAME_Atk * GAME_DrainBlood ;
				if (GAME_Hp > GAME_MaxHp) GAME_Hp = GAME_MaxHp;
			}
		}
		
		if (step < 0)
			Ani.AnimationIdle();

		// Pads the step out to the full atkAniLength since it began: with a 1.0 s animation and
		// 0.4 s already spent, it waits 0.6 s more. Only a negative step returns to idle and
		// clears isAction.
		yield return new WaitForSeconds(atkAniLength + startAtking - Time.time);
 		if (step < 0)	
			isAction = false;
	}
	
	public override void Hit(float atkpower)
	{
		base.Hit(null, atkpower, 0, Vector3.zero, 0, 0);
	}

	public override void Hit(CharaControl tar, float atkpower, float pushpower, 
	Vector3 Angle, bool iscrit, float critd)
	{
		// Positive damage is ignored while invincible, and nothing applies once HP is at zero.
		// Zero power takes the damage path.
		if ((atkpower > 0 && isInvincible == true) || GAME_Hp <= 0)
			return;
		
		// Negative power heals: subtracting it raises HP, which is capped at max and truncated to
		// an int. At 80 of 100 HP, a hit of -30 gives 100; a crit with critd 1.5 would add 45.
		if (atkpower < 0)
		{
			if (iscrit == true)
				GAME_Hp = (int)Mathf.Min(GAME_Hp - atkpower*critd, GAME_MaxHp);
			else
				GAME_Hp = (int)Mathf.Min(GAME_Hp - atkpower, GAME_MaxHp);
			
			if (GMCommand.GMCommandEnabled)
				ShowDamage(atkpower * (iscrit ? critd : 1));

		}
		else
		{
			if (FingerControl.isHitBright == true)
				HitMatAni();
			
			// The attacker becomes the AI's target, and the hurt sound plays with probability
			// hurtSoundPercent.
			AI.ChangeTargetByHit(tar);
			if (Random.Range(0f, 0.999f) < hurtSoundPercent) 
				sound.Play(3);
				
			if (iscrit == true)
			{
				// Damage is scaled by 1 - GAME_DR, floored at zero: a DR of 0.25 keeps 75% of the
				// damage, and a DR of 1 or more blocks all of it. Crits also shake the camera.
				GAME_Hp -= FuncData.GetCritDamage((int) atkpower, (int) GAME_Def, critd) 
						* Mathf.Max(0, 1 - GAME_DR);
				if (FingerControl.isHitEffect == true)
					EffectManager.Show(17, trans.position);
				StateControl.ShakeCamera();
			 	if (GMCommand.GMCommandEnabled)
			 		ShowDamage(FuncData.GetCritDamage((int) atkpower, (int) GAME_Def, critd) 
						* Mathf.Max(0, 1 - GAME_DR));
			}
			else
			{
				GAME_Hp -= FuncData.GetDamage((int) atkpower, (int) GAME_Def)
						* Mathf.Max(0, 1 - GAME_DR);
				if (FingerControl.isHitEffect == true)
					EffectManager.Show(16, trans.position);
			
				if (GMCommand.GMCommandEnabled)
					ShowDamage(FuncData.GetDamage((int) atkpower, (int) GAME_Def)
						* Mathf.Max(0, 1 - GAME_DR));
			}
			
			PushBack(FuncData.GetPushRange(pushpower, GAME_Wgt, Angle));
		}
		
		if (GAME_Hp <= 0 && isDead == false)
		{
			GAME_Hp = 0;
			ActionDead(true);
		}


		
		hpBar.HPChange();
	}

	public override IEnumerator
	UseSkillEffect(SkillData aSkill, int num)
	{
		isShowUseSkillEffect = isInvincible = true;
		isControlable = false;
		
		// Only the first overlapping effect divides timeScale by 13, and only the last one
		// restores it. WaitForSeconds uses scaled time, so at a base scale of 1 the 0.06 s pause
		// lasts about 0.78 s of real time.
		if (UseSkillEffectCount == 0)
			Time.timeScale /= 13.0f;
		UseSkillEffectCount ++;
		
		if (SystemData.isSoundEnable == true)
			EffectManager.Show(45, trans);
		StateControl.ShakeCamera(0.5f, 0.16f);
		yield return new WaitForSeconds (0.06f);
		UseSkillEffectCount --;
		if (UseSkillEffectCount == 0)
			Time.timeScale *= 13.0f;
		
		isShowUseSkillEffect = isInvincible = false;
		isControlable = true;
		
		StartSkill(aSkill, num);
	}
	
	public override void UseSkillResponse(int num)
	{
		GUINormalIcons.SetSkillIcon(ChaID, num, false);
	}
	
	public override void PushBack(Vector3 TotalOffset)
	{
		// Zero pushes are dropped, as are pushes while moving unless PushBackWhenMove is set.
		if (TotalOffset == Vector3.zero || (
			PushBackWhenMove == false && GetActionNow() == (int)ActionState.Moving))
			return;
		
		// Without a rigidbody the push becomes a short positional shake instead.
		if (ChaRigid == null)
		{
			iTween.ShakePosition(gameObject, Vector3.one * 0.05f, 0.1f);
			return;
		}
		
		ChaRigid.AddForce(TotalOffset);
		
		// The PushBack coroutine starts only when isBack is not already set; further forces still
		// add to the rigidbody.
		if (isBack == false)
		{
			isBack = isAction = true;
			Ani.AnimationIdle();
			StartCoroutine(PushBack());
		}
	}
	
	#endregion Action
	
	public override void ActionDeadMessage(bool isNormalDead)
	{	
		if (charaLegion == PlayerData.playerID)
			ChaData.RemoveCharaControl(this);
		for  (int i=0; i<Skills.Length; i++)
		{
			// For each god skill that SkillReceiverG does not report as new, the first god skill
			// found on any entry of ChaData.charaControls is activated and the whole method
			// returns at once. Only when none is found is "Stop" sent to this skill.
			if (Skills[i] != null && Skills[i].isGodSkill == true
				 && SkillReceiverG.isNewGodSkill(this) == false)
			{
				for (int e=0; e<ChaData.charaControls.Length; e ++)
				{
					for (int r=0; r< ChaData.charaControls[e].Skills.Length; r++)
					{
						if (ChaData.charaControls[e].Skills[r] != null &&
							ChaData.charaControls[e].Skills[r].isGodSkill == true)
						{
							ChaData.charaControls[e].Skills[r].gameObject.SetActive(true);
							return;
						}
					}
				}
				
				Skills[i].SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
