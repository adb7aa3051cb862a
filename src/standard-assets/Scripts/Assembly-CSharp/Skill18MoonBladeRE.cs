/*
 * Drives the MoonBlade skill on the caster's side. Go step "1" optionally blocks other skills for
 * the caster's legion, shakes the camera, plays animation "a16" and makes the caster invincible.
 * EndReceiverEnd finishes the skill on this receiver and on the control, then removes
 * invincibility. Every collider hit passes AtkPercent × GAME_Atk to the target's "Hit" method.
 */
using UnityEngine;

public class Skill18MoonBladeRE : SkillReceiver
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
		// int.Parse throws a FormatException on a non-numeric step; only step 1 does anything
		// here.
		int num = int.Parse(step);
		if (num == 1)
		{
			if (this.data.NeedBlock)
			{
				SkillReceiverDefault.SetPlayingSkill(this.control.charaLegion, true);
			}
			StateControl.ShakeCamera(0.01f, 0.5f);
			this.control.charaAnimation.CrossFade("a16");
			this.control.isInvincible = true;
		}
	}

	public override void GoReceiverEnd(string step)
	{
	}

	public override void ShotReceiverStart(string step)
	{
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
		this.control.isInvincible = false;
	}

	public override void OnColliderHitTarget(CharaControl tar)
	{
		// With DontRequireReceiver, a target that has no Hit method is skipped without error. For
		// example, AtkPercent 1.5 and GAME_Atk 100 send 150.
		tar.SendMessage("Hit", this.data.AtkPercent * this.control.GAME_Atk, SendMessageOptions.DontRequireReceiver);
	}

	public override void SkillEndHandle()
	{
	}
}
