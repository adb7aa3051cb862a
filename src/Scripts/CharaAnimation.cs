/*
 * Plays a character's animations by the clip names listed in a ModelAniString component on its
 * Animation object. It also stretches the attack clips to fit the character's attack speed.
 * SetAnimation must run first. It stores the character and its Animation, reads the names, and
 * computes the timing that the character then holds in atkAniLength and hitEffectDelay.
 */
using UnityEngine;

/// <summary>
/// 角色動作：依模型上ModelAniString的名稱播放待機、移動、攻擊、死亡、勝利、升級動畫，
/// 並依攻擊速度設定攻擊動畫的長度
/// </summary>
public class CharaAnimation : MonoBehaviour
{
	private CharaControl control;
	private Animation ani;
	private string strIdle = string.Empty;
	private string strMove = string.Empty;
	private string strDead = string.Empty;
	private string strWin = string.Empty;
	private string strLVUp = string.Empty;
	private string[] strAtk = new string[ModelAniString.ani_MAXAtkCount];
	private int atkCount = 1;

	void OnDestroy()
	{
		control = null;
		ani = null;
	}

	public void SetAnimation(CharaControl chara)
	{
		control = chara;
		ani = chara.charaAnimation;

		ModelAniString aniString = ani.GetComponent<ModelAniString>();
		if (aniString != null)
		{
			strIdle = aniString.ani_Idle;
			strMove = aniString.ani_Move;
			strDead = aniString.ani_Dead;
			strWin = aniString.ani_Win;
			strLVUp = aniString.ani_LVUp;
			for (int i = 0; i < strAtk.Length; i++)
			{
				strAtk[i] = i < aniString.ani_Atk.Length ? aniString.ani_Atk[i] : string.Empty;
			}
			// Clamped so a random pick always has a slot: 0 becomes 1, and 5 with three slots
			// becomes 3.
			atkCount = Mathf.Clamp(aniString.ani_AtkCount, 1, strAtk.Length);

			ani[strIdle].wrapMode = WrapMode.Loop;
			ani[strMove].wrapMode = WrapMode.Loop;
			ani[strDead].wrapMode = WrapMode.ClampForever;
		}
		SetAttackAnimationSpeed();
	}

	public void AnimationIdle()
	{
		ani.CrossFade(strIdle);
	}

	public void AnimationMove()
	{
		ani.CrossFade(strMove);
	}

	public void AnimationAttack()
	{
		AnimationAttack(0);
	}

	/// <summary>普通攻擊，step小於0時隨機選一個攻擊動作</summary>
	public void AnimationAttack(int step)
	{
		// Random.Range with int bounds excludes atkCount, so with 2 this picks slot 0 or 1. A step
		// past the last slot plays the last one.
		if (step < 0)
			step = Random.Range(0, atkCount);
		PlayAttack(strAtk[Mathf.Min(step, strAtk.Length - 1)]);
	}

	/// <summary>爆擊連段的第step段</summary>
	public void AnimationAttackCrit(int step)
	{
		PlayAttack(strAtk[Mathf.Clamp(step, 0, strAtk.Length - 1)]);
	}

	private void PlayAttack(string name)
	{
		// Stopping first rewinds the clip, so an attack started while the same clip is playing
		// restarts from its first frame.
		ani.Stop(name);
		ani.Play(name);
	}

	public void AnimationDead()
	{
		ani.CrossFade(strDead);
	}

	void AnimationWin()
	{
		ani.CrossFade(strWin);
	}

	void AnimationLevelUp()
	{
		ani.CrossFade(strLVUp);
	}

	/// <summary>攻擊動畫配合攻擊速度</summary>
	public void SetAttackAnimationSpeed()
	{
		SetAttackAnimationSpeed(control.GAME_ASpd);
	}

	/// <summary>攻擊動畫在time秒內播完，並設定角色的攻擊動畫長度與出手時間</summary>
	public void SetAttackAnimationSpeed(float time)
	{
		float length = 0f;
		for (int i = 0; i < strAtk.Length; i++)
		{
			AnimationState state = string.IsNullOrEmpty(strAtk[i]) ? null : ani[strAtk[i]];
			if (state == null)
				continue;
			// Clips only speed up, never slow down. A 1.2 s clip with time 0.8 gets speed 1.5 and
			// lasts 0.8 s, while a 0.5 s clip stays at speed 1. A time of 0 or less leaves every
			// clip at speed 1. length ends as the longest resulting duration, and the hit effect
			// waits half of it, for example 0.4 s.
			state.speed = (time > 0f && state.length > time) ? state.length / time : 1f;
			length = Mathf.Max(length, state.length / state.speed);
		}
		control.atkAniLength = length;
		control.hitEffectDelay = length * 0.5f;
	}
}
