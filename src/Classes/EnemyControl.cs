/*
 * Drives an enemy on top of CharaControl. SetChara copies a BadGuy's stats and sizes into the STA_
 * fields, wires colliders, HP bar, selection marks and click volumes from a ChasDefault, then
 * destroys that component. EnemyCreatorSetter reads the atkTypeID SetChara stored to prepare the
 * long-range effect, and binds the CharaAnimation that AttackAnimation, Hit and PushBack call
 * through Ani. The body collider starts as a trigger, and CheckIsInArea and the layer 27 trigger
 * callbacks decide when it becomes solid. On death the ID is reported to the current map area.
 */
using System;
using UnityEngine;
using System.Collections;
 
public class EnemyControl : CharaControl
{
	/// <summary>
	/// Sent to the current area on death and offset by 100 for the GM box; -1 until assigned.
	/// </summary>
	public int ID = -1;
 
	/// <summary>
	/// Picks the attack path: negative waits hitEffectDelay, 5 or 7 shows an instant effect, 6 or
	/// above (other than 7) fires a shot with a special hit effect, and 0 to 4 fire a plain shot.
	/// SetChara overwrites it from normalAtkEffect.
	/// </summary>
	public int atkTypeID=2;
	/// <summary>
	/// Set by trigger contact with layer 27, cleared in SetChara and read by CheckIsInArea.
	/// </summary>
	private bool isTouchAreaWall;
 
	private void Start()
	{
		// Skips initialisation when SetChara has already configured this enemy.
		if (!isSet)
		{
			ResetChara();
		}
	}
 
 
	// Add new skill to this monster && return SkillID available. if return -1, failed to add a skill.
	public int AddSkillID(int ID)
	{
		// A negative ID or one already present returns -1 and leaves SkillID unchanged.
		if (ID < 0) return -1;
		for (int i = 0; i < SkillID.Length; i++)
		{
			if (SkillID[i] == ID) return -1;
		}
		// Grows the array by one and appends, so {3,8} plus 5 gives {3,8,5} and returns index 2.
		int[] newSkillID = new int[SkillID.Length + 1];
		for (int i = 0; i < SkillID.Length; i++)
		{
			newSkillID[i] = SkillID[i];
		}
		newSkillID[SkillID.Length] = ID;
		SkillID = newSkillID;
		return SkillID.Length - 1;
	}
 
	// SetChara
 
	public override bool SetChara(GoodGuy cha, Animation ani, bool resetData, ChasDefault links)
	{
		// Enemies only accept BadGuy data, so this overload always reports failure.
		return false;
	}
 
	public override bool SetChara(BadGuy cha, Animation ani, bool resetData, ChasDefault links)
	{
		// A null cha falls back to a new BadGuy so the stat copies below still have a source.
		if (cha == null)
		{
			cha = new BadGuy();
		}
		// Starts uncontrollable and invincible, with a trigger body collider until CheckIsInArea
		// or OnTriggerExit makes it solid.
		isControlable = false;
		isInvincible = true;
		trans = links.trans;
		// Seeds every stored previous position with the spawn position.
		for (int i = 0; i < prePos.Length; i++)
		{
			prePos[i] = trans.position;
		}
		charaCollider = links.charaCollider;
		charaCollider.isTrigger = true;
		isTouchAreaWall = false;
 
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
		STA_DrainBlood = 0;
 
		exp = cha.exp;
 
		atkTypeID=cha.normalAtkEffect;
 
		ChaRigid = links.charaRigid;
		// Half the height in world units; chaHeight 2 at lossyScale.y 1.5 gives 1.5.
		// AttackAnimation uses it as the shot's start and end height.
		centerHeight = cha.chaHeight / 2f * trans.lossyScale.y;
		charaCollider.radius = cha.chaRadius;
		// Height is never less than the diameter, so radius 0.6 and chaHeight 1 give 1.2. The
		// center is then raised by half that plus 0.2, added to its existing offset.
		charaCollider.height = Mathf.Max(charaCollider.radius * 2, cha.chaHeight);
		charaCollider.center += Vector3.up * (charaCollider.height / 2f + 0.2f);
 
		GoodGuyBodyLocation tmp = charaAnimation.gameObject.GetComponent<GoodGuyBodyLocation>();
		// The box click collider is set up only when the model has a GoodGuyBodyLocation with
		// bip01. It is parented to that bone so it follows the animation.
		if (tmp != null && tmp.bip01 != null)
		{
			fingerCollider[0] = links.fingerColliderTrans.gameObject;
			fingerCollider[0].layer = 25;
			links.fingerColliderTrans.parent = tmp.bip01;
			links.fingerCollider.size = new Vector3(cha.chaClickWidth, cha.chaClickHeight, cha.chaClickDepth);
			links.fingerCollider.center = new Vector3(0, cha.chaClickHeight / 2f, 0);
			links.fingerCollider.GetComponent<FingerColliderPoint>().tar = this;
		}
		colliderCenter = Vector3.zero;
		colliderRadius = charaCollider.radius * trans.lossyScale.x;
 
		BSPCollider = links.BSPCollider;
		(links.BSPCollider).control = this;
		// A non-positive chaColliderRadius disables the capsule instead of sizing it.
		if (cha.chaColliderRadius > 0)
		{
			links.BSPColliderCapsule.height = cha.chaColliderRadius * 2;
			links.BSPColliderCapsule.radius = cha.chaColliderRadius;
			links.BSPColliderCapsule.center = Vector3.zero;
		}
		else
		{
			links.BSPColliderCapsule.enabled = false;
		}
 
 
		sound = links.soundController;
 
		hpBar = links.hpBar;
		hpBar.YHeight = cha.chaHeight + 0.8f;
		hpBar.enabled = false;
 
		selectGreen = links.selectGreen;
		selectRed = links.selectRed;
		float selectSize = cha.chaRadius * 2;
		// Marks are sized at 1.3 times the diameter but stay hidden at zero scale. The shadow
		// takes the visible size.
		SelectSize = new Vector3(selectSize, 1, selectSize) * 1.3f;
		selectGreen.localScale = Vector3.zero;
		selectRed.localScale = Vector3.zero;
		links.shadow.localScale = SelectSize;
 
		fingerCollider[1] = links.SpherefingerColliderTrans.gameObject;
		fingerCollider[1].layer = 25;
		links.SpherefingerColliderTrans.localScale = new Vector3(selectSize * 1.3f, selectSize * 1.3f, selectSize * 1.3f);
		fingerCollider[1].GetComponent<FingerColliderPoint>().tar = this;
 
		trans.localScale = Vector3.one * cha.bigLevel;
 
		isSet = true;
		// Every reference needed from links is copied before it is destroyed, so links must not be
		// used after this line.
		UnityEngine.Object.Destroy(links);
 
		if (GMCommand.GMCommandEnabled)
		{
			SetGMBox(ID + 100);
		}
		SetShowFCBox();
 
		// ResetChara runs last so it sees every field set above.
		if (resetData)
		{
			ResetChara(false);
		}
		return true;
	}

	public void EnemyCreatorSetter()
	{
		SetSelctMarkDisable();
		SetAllCollider(false);

		// A negative atkTypeID gets no long-range effect. Otherwise one instance is created and
		// kept inactive.
		if(atkTypeID>=0){
			LongRangeShotEffect = EffectManager.Show(EffectManager.Effect_Mons_LongRange[atkTypeID], Vector3.zero);
			LongRangeShotEffect.gameObject.SetActive(false);
		}

		Ani = GetComponent<CharaAnimation>();
		Ani.SetAnimation(this);
		Ani.AnimationIdle();
	}

	// Character Normal Actions

	public override void HPRegenerate()
	{
		if (GAME_Reg<=0)return;
		// Restores GAME_Reg of max HP per second, capped at max; Reg 0.01 with MaxHp 500 gives 5
		// HP per second.
		GAME_Hp = Mathf.Min(GAME_Hp + GAME_Reg * GAME_MaxHp * Time.deltaTime, GAME_MaxHp);
		hpBar.HPChange();
	}

 
	public override IEnumerator AttackAnimationCrit()
	{
		yield return StartCoroutine(AttackAnimation(true, -1));
	}
	/// <summary>
	/// A negative step makes the attack return to idle and clear isAction itself. Other values
	/// leave both to the caller.
	/// </summary>
	public override IEnumerator AttackAnimation(bool isCrit, int step)
	{
		isAction = true;
		float timeTMP = Time.time;
		Ani.AnimationAttack(-1);
		// The target is cached so a later change of actionTarget does not redirect this hit. It is
		// rechecked for null or death after the waits.
		_preActionTarget = actionTarget;
		trans.LookAt(_preActionTarget.trans);
		// Keeps only the yaw so the enemy does not tilt toward a taller or shorter target.
		trans.rotation = Quaternion.Euler(0, trans.eulerAngles.y, 0);

		sound.Play(1);

		// A negative STA_Atk skips projectiles and shows an effect on the target before the hit.
		if (STA_Atk < 0)
		{
			if (isCrit)
				EffectManager.Show(EffectManager.Effect_Priest_Tri[2], _preActionTarget.trans);
			else
				EffectManager.Show(20, _preActionTarget.trans);
			sound.Play(1);
			yield return new WaitForSeconds(hitEffectDelay);
		}
		else
		{
			if (atkTypeID == 5 || atkTypeID == 7)//远距离法术,瞬间出现,无飞行过程
			{
				yield return new WaitForSeconds(0.2f * atkAniLength);
				EffectManager.Show(EffectManager.Effect_Mons_LongRange[atkTypeID], trans, Vector3.zero,true); //朝向方向为目标方向, 位置为自己位置
			}
			else if (atkTypeID >= 6)
			{
				//适用于存在特效需要远距离飞行且有呼吸特效的怪物

				yield return new WaitForSeconds(0.2f * atkAniLength);
				yield return StartCoroutine(LongRangeShotAniWithSPHitEffect(Vector3.up * centerHeight, Vector3.up * _preActionTarget.centerHeight, 2000f, EffectManager.Effect_Mons_LongRangeSPEffect[atkTypeID]));
			}
			else if (atkTypeID >= 0)
			{
 
				yield return new WaitForSeconds(0.2f * atkAniLength);
				yield return StartCoroutine(LongRangeShotAni(Vector3.up * centerHeight, Vector3.up * _preActionTarget.centerHeight, 2000f));
			}
			else
			{
				yield return new WaitForSeconds(hitEffectDelay);
			}
 
 
		}
		if (_preActionTarget == null || _preActionTarget.isDead)
		{
			isAction = false;
			yield break;
		}
		Attack(1f, 1f, _preActionTarget, isCrit);
		//to drain blood
		if (GAME_DrainBlood > 0)
		{
			// Drain returns a share of attack as HP: Atk 100 and DrainBlood 0.1 restore 10,
			// multiplied by CritD on a crit, capped at max.
			if (isCrit) GAME_Hp += GAME_Atk * GAME_CritD * GAME_DrainBlood;
			else GAME_Hp += GAME_Atk * GAME_DrainBlood;
			if (GAME_Hp > GAME_MaxHp) GAME_Hp = GAME_MaxHp;
		}
 
		if (step < 0)Ani.AnimationIdle();
		// Waits out the rest of atkAniLength measured from the start, so the effect delays above
		// do not lengthen the attack.
		yield return new WaitForSeconds(atkAniLength + timeTMP - Time.time);
		if (step < 0)isAction = false;
	}
	public override void Hit(float atkpower)
	{
		Hit(null, atkpower, 0, Vector3.zero, 0, 0);
	}
	public override void Hit(CharaControl tar, float atkpower, float pushpower, Vector3 Angle, bool iscrit, float critd)
	{
		// Positive power is ignored while invincible. Every hit is ignored once HP is zero or
		// below.
		if (atkpower > 0 && isInvincible == true || GAME_Hp <= 0) return;
		// Negative power heals by -atkpower, times critd on a crit, truncated to int and capped at
		// max HP. There is no push, retarget or hit effect.
		if (atkpower < 0)
		{
			if (iscrit)
				GAME_Hp = (int)Mathf.Min(GAME_Hp - atkpower * critd, GAME_MaxHp);
			else GAME_Hp = (int)Mathf.Min(GAME_Hp - atkpower, GAME_MaxHp);
			if (GMCommand.GMCommandEnabled) ShowDamage(atkpower * (iscrit ? critd : 1));
		}
		else
		{
		if (FingerControl.isHitBright)HitMatAni();
		AI.ChangeTargetByHit(tar);
		if (UnityEngine.Random.Range(0.0f, 0.999f) < hurtSoundPercent) sound.Play(3);
		if (iscrit)
		{
			// GAME_DR scales the formula result and is floored at zero, so DR 0.25 keeps 75% and
			// DR above 1 deals nothing.
			GAME_Hp -= (FuncData.GetCritDamage((int)atkpower, (int)GAME_Def, critd)) * Mathf.Max(0, 1 - GAME_DR);
			if (FingerControl.isHitEffect == true)
				EffectManager.Show(0, trans.position);
			StateControl.ShakeCamera();
			if (GMCommand.GMCommandEnabled) ShowDamage(FuncData.GetCritDamage((int)atkpower, (int)GAME_Def, critd) * Mathf.Max(0, 1 - GAME_DR));
		}
		else
		{
			GAME_Hp -= (FuncData.GetDamage((int)atkpower, (int)GAME_Def)) * Mathf.Max(0, 1 - GAME_DR);
			if (FingerControl.isHitEffect == true) EffectManager.Show(0, trans.position);
			if (GMCommand.GMCommandEnabled) ShowDamage(FuncData.GetDamage((int)atkpower, (int)GAME_Def) * Mathf.Max(0, 1 - GAME_DR));
		}
		PushBack(FuncData.GetPushRange(pushpower, GAME_Wgt, Angle));
		}
		// isDead ensures ActionDead fires once, and HP is clamped to 0.
		if (GAME_Hp <= 0 && !isDead)
		{
			GAME_Hp = 0;
			ActionDead();
		}
		if (hpBar != null) hpBar.HPChange();
	}
 
	// use skills
	public override IEnumerator UseSkillEffect(SkillData aSkill, int num)
	{
		yield return new WaitForEndOfFrame();
		// Effect 57 plays only when max HP per level exceeds 1000 and sound is enabled.
		if (STA_MaxHp / level > 1000 && SystemData.isSoundEnable) EffectManager.Show(57, trans.position);
		StartSkill(aSkill, num);
	}
	public override void UseSkillResponse(int num)
	{
	}
 
	public override void PushBack(Vector3 TotalOffset)
	{
		// A zero offset does nothing. Without a rigidbody the enemy only shakes.
		if (TotalOffset == Vector3.zero) return;
		if (ChaRigid == null) { iTween.ShakePosition(gameObject, Vector3.one * 0.05f, 0.1f); return; }
		// Force applies only once the collider is solid, but the pushback state still starts while
		// it is a trigger.
		if(!charaCollider.isTrigger) ChaRigid.AddForce(TotalOffset);
		// isBack keeps PushBack coroutines from overlapping.
		if (!isBack)
		{
			isBack = true;
			isAction = true;
			Ani.AnimationIdle();
			StartCoroutine(PushBack());
		}
	}
 
	public override void ActionDeadMessage(bool isNormalDead)
	{
		SendMessage("ForceDeadTrigger", SendMessageOptions.DontRequireReceiver);
		// Detaches from its parent before reporting ID to the current area. Only a normal death
		// counts toward the achievement.
		trans.parent = null;
		MapData.Areas[StateControl.AreaNow].SendMessage("CharaterisDead", ID, SendMessageOptions.DontRequireReceiver);
		if(isNormalDead)
			AchievementManager.defeatMonster ();
	}

	//********************************************
	//has area wall , remove the bug that escape
	//********************************************
	private void OnTriggerStart(Collider other)
	{
		if (other.gameObject.layer == 27)
		{
			isTouchAreaWall = true;
		}
	}

	private void OnTriggerStay(Collider other)
	{
		// Overlap with layer 27 during physics steps marks the enemy as touching the area wall.
		if (other.gameObject.layer == 27)
		{
			isTouchAreaWall = true;
		}
	}

  	public IEnumerator CheckIsInArea()
	{
		// Waits seven physics steps so trigger callbacks can report an overlap. If none did, the
		// collider becomes solid.
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		if (isTouchAreaWall == false)
		{
			charaCollider.isTrigger = false;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == 27)
		{
			// Leaving a layer 27 trigger makes the body solid at once.
			charaCollider.isTrigger = false;
		}
	}
}
