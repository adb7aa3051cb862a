/*
 * Drives the Aerolite skill around a "CrystalBallTar" enemy. Go step "1" adds 0.5 to the caster's
 * GAME_DR and points SkillManager.player1 at a random character. It also revives the crystal
 * target with 10 HP and turns its finger colliders on. Shot step "1" makes the caster invincible,
 * shakes the camera hard and turns the target off again. SkillEndHandle sets GAME_DR back to 0.
 */
using System;
using UnityEngine;

public class Skill28AeroliteRE : SkillReceiver
{
	protected override void UpdateStateGo()
	{
	}

	protected override void UpdateStateShot()
	{
	}

	protected override void UpdateStateHit()
	{
	}

	protected override void UpdateStateEnd()
	{
	}

	public override void GoReceiverStart(string step)
	{
		if (int.Parse(step) == 1)
		{
			this.control.GAME_DR += 0.5f;
			SkillManager component = base.GetComponent<SkillManager>();
			if (ChaData.charaControls.Length > 0)
			{
				// Random.Range with int bounds excludes the upper bound, so the index runs from 0
				// to Length - 1. The Length check above keeps the range from being empty.
				component.player1 = ChaData.charaControls[UnityEngine.Random.Range(0, ChaData.charaControls.Length)].gameObject;
			}
			// The lookup by name runs only on the first cast, and later casts reuse the cached
			// component.
			if (this.tar == null)
			{
				this.tar = GameObject.Find("CrystalBallTar").GetComponent<EnemyControl>();
			}
			if (this.tar != null)
			{
				this.tar.enabled = true;
				// The chained assignment sets both GAME_Hp and GAME_MaxHp to 10.
				this.tar.GAME_MaxHp = (this.tar.GAME_Hp = 10f);
				this.tar.isDead = false;
				this.tar.fingerCollider[0].SetActive(true);
				this.tar.fingerCollider[1].SetActive(true);
				// Both selection markers stay hidden while the revived target is active.
				this.tar.selectGreen.gameObject.SetActive(false);
				this.tar.selectRed.gameObject.SetActive(false);
			}
		}
	}

	public override void GoReceiverEnd(string step)
	{
	}

	public override void ShotReceiverStart(string step)
	{
		if (int.Parse(step) == 1)
		{
			if (this.data.NeedBlock)
			{
				SkillReceiverDefault.SetPlayingSkill(this.control.charaLegion, true);
			}
			this.control.isInvincible = true;
			StateControl.ShakeCamera(0.09f, 3f);
			if (this.tar != null)
			{
				this.tar.enabled = false;
				this.tar.isDead = true;
				this.tar.fingerCollider[0].SetActive(false);
				this.tar.fingerCollider[1].SetActive(false);
				this.tar.selectGreen.gameObject.SetActive(false);
				this.tar.selectRed.gameObject.SetActive(false);
			}
		}
	}

	public override void ShotReceiverEnd(string step)
	{
	}

	public override void HitReceiverStart(string step)
	{
	}

	public override void HitReceiverEnd(string step)
	{
	}

	public override void EndReceiverStart(string step)
	{
	}

	public override void EndReceiverEnd(string step)
	{
		base.SkillEnd();
		this.control.SkillEnd();
	}

	public override void OnColliderHitTarget(CharaControl tar)
	{
		tar.Hit(this.control, this.data.AtkPercent * this.control.GAME_Atk);
	}

	public override void SkillEndHandle()
	{
		// This sets GAME_DR to 0 rather than subtracting the 0.5 added in go step 1.
		this.control.GAME_DR = 0f;
	}

	private EnemyControl tar;
}
