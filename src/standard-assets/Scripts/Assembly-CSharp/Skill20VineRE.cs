/*
 * Drives the Vine skill, which hides the caster by shrinking it. Go step "1" saves the current
 * scale and makes the caster invincible. It then clears every character's actionTarget that points
 * at this caster and shrinks it to zero over 3 seconds. EndReceiverStart grows it back to the
 * saved scale. EndReceiverEnd removes invincibility and ends the skill.
 */
using UnityEngine;

public class Skill20VineRE : SkillReceiver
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
		int num = int.Parse(step);
		if (num == 1)
		{
			if (this.data.NeedBlock)
			{
				SkillReceiverDefault.SetPlayingSkill(this.control.charaLegion, true);
			}
			// The scale is saved before the shrink begins, because EndReceiverStart needs it to
			// restore the caster's size.
			this.PreSize = this.control.trans.localScale;
			this.control.isInvincible = true;
			// After this loop, no character still has the shrinking caster as its actionTarget.
			for (int i = 0; i < ChaData.charaControls.Length; i++)
			{
				if (ChaData.charaControls[i].actionTarget == this.control)
				{
					ChaData.charaControls[i].actionTarget = null;
				}
			}
			iTween.ScaleTo(this.control.gameObject, Vector3.zero, 3f);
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
		Debug.Log("EndReceiverStart ");
		iTween.ScaleTo(this.control.gameObject, this.PreSize, 3f);
	}

	public override void EndReceiverEnd(string step)
	{
		Debug.Log("EndReceiverEnd ");
		this.control.isInvincible = false;
		base.SkillEnd();
		this.control.SkillEnd();
	}

	public override void OnColliderHitTarget(CharaControl tar)
	{
		tar.Hit(this.control, this.data.AtkPercent * this.control.GAME_Atk);
	}

	public override void SkillEndHandle()
	{
	}

	/// <summary>
	/// Holds Vector3.one until go step 1 saves the real scale, so restoring without that step
	/// returns the caster to unit scale.
	/// </summary>
	private Vector3 PreSize = Vector3.one;
}
