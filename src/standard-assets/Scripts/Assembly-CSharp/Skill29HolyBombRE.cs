/*
 * Drives the HolyBomb skill. Go step "1" makes the caster invincible and plays "a16". Shot step
 * "1" optionally blocks other skills for the legion, sets invincibility again, shakes the camera
 * and replays "a16". EndReceiverEnd ends the skill, then removes invincibility. Collider hits deal
 * AtkPercent × GAME_Atk.
 */
using UnityEngine;

public class Skill29HolyBombRE : SkillReceiver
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
			this.control.isInvincible = true;
			this.control.charaAnimation.CrossFade("a16");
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
			StateControl.ShakeCamera(0.12f, 2.6f);
			this.control.charaAnimation.CrossFade("a16");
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
		// Invincibility is removed only after both SkillEnd calls have run.
		this.control.isInvincible = false;
	}

	public override void OnColliderHitTarget(CharaControl tar)
	{
		tar.Hit(this.control, this.data.AtkPercent * this.control.GAME_Atk);
	}

	public override void SkillEndHandle()
	{
	}
}
