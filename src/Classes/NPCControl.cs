/*
 * Gives NPCs a CharaControl that cannot be configured from GoodGuy or BadGuy data and never
 * attacks or regenerates. It still takes hits, heals from negative power, is pushed back and casts
 * skills after a frame. Hit and PushBack follow the enemy versions, but use fixed effect indices
 * instead of the FingerControl settings.
 */
using UnityEngine;
using System.Collections;
 
public class NPCControl : CharaControl
{
	// SetChara
 
	public override bool SetChara(GoodGuy cha, Animation ani, bool resetData, ChasDefault links)
	{
		// Both SetChara overloads report failure, so NPCs are never configured from character data
		// here.
		return false;
	}
	public override bool SetChara(BadGuy cha, Animation ani, bool resetData, ChasDefault links)
	{
		return false;
	}
 
	// Character Normal Actions
 
	public override IEnumerator AttackAnimationCrit()
	{
		yield break;
	}
 
	public override IEnumerator AttackAnimation(bool isCrit, int step)
	{
		yield break;
	}
 
	public override void HPRegenerate()
	{
	}
	public override void Hit(float atkpower)
	{
		Hit(null, atkpower, 0, Vector3.zero, 0, 0);
	}
	public override void Hit(CharaControl tar, float atkpower, float pushpower, Vector3 Angle, bool iscrit, float critd)
	{
		// Unlike the enemy, invincibility blocks healing as well as damage, and a unit at zero HP
		// ignores all hits.
		if (isInvincible == true || GAME_Hp <= 0) return;
		if (atkpower < 0)
		{
			if (iscrit)
				GAME_Hp = (int)Mathf.Min(GAME_Hp - atkpower * critd, GAME_MaxHp);
			else GAME_Hp = (int)Mathf.Min(GAME_Hp - atkpower, GAME_MaxHp);
			if (GMCommand.GMCommandEnabled) ShowDamage(atkpower * (iscrit ? critd : 1));
		}
		else
		{
		AI.ChangeTargetByHit(tar);
		if (UnityEngine.Random.Range(0.0f, 0.999f) < hurtSoundPercent) sound.Play(3);
		if (iscrit)
		{
			GAME_Hp -= (FuncData.GetCritDamage((int)atkpower, (int)GAME_Def, critd)) * Mathf.Max(0, 1 - GAME_DR);
			// Always shows effect 17 on a crit and 16 otherwise, whatever the hit-effect setting.
			EffectManager.Show(17, trans);
			StateControl.ShakeCamera();
			if (GMCommand.GMCommandEnabled) ShowDamage(FuncData.GetCritDamage((int)atkpower, (int)GAME_Def, critd) * Mathf.Max(0, 1 - GAME_DR));
		}
		else
		{
			GAME_Hp -= (FuncData.GetDamage((int)atkpower, (int)GAME_Def)) * Mathf.Max(0, 1 - GAME_DR);
			EffectManager.Show(16, trans);
			if (GMCommand.GMCommandEnabled) ShowDamage(FuncData.GetDamage((int)atkpower, (int)GAME_Def) * Mathf.Max(0, 1 - GAME_DR));
		}
		PushBack(FuncData.GetPushRange(pushpower, GAME_Wgt, Angle));
		}
		if (GAME_Hp <= 0 && !isDead)
		{
			GAME_Hp = 0;
			ActionDead();
		}
		hpBar.HPChange();
	}
 
	public override void PushBack(Vector3 TotalOffset)
	{
		// A zero offset shakes the NPC instead of doing nothing. Force applies whatever the
		// collider's trigger state.
		if (TotalOffset == Vector3.zero || ChaRigid == null) { iTween.ShakePosition(gameObject, Vector3.one * 0.05f, 0.1f); return; }
		ChaRigid.AddForce(TotalOffset);
		if (!isBack)
		{
			isBack = true;
			isAction = true;
			Ani.AnimationIdle();
			StartCoroutine(PushBack());
		}
	}
 
	// use skills
	public override IEnumerator UseSkillEffect(SkillData aSkill, int num)
	{
		// Casts after one frame, without the large-unit effect the enemy plays.
		yield return new WaitForEndOfFrame();
		StartSkill(aSkill, num);
	}
	public override void UseSkillResponse(int num)
	{
	}
 
	/// <summary>
	/// An NPC death sends no messages to the area and counts toward no achievement.
	/// </summary>
	public override void ActionDeadMessage(bool isNormalDead)
	{
	}
}
