/// <summary>觸控控制開啟的GUI視窗(GUICamera的狀態)</summary>
public class CONTROL
{
	/// <summary>
	/// These are aliases of the GUICamera state constants, so comparing against CONTROL.SKILL is
	/// the same as comparing against the GUICamera value.
	/// </summary>
	public const int SKILL = GUICamera.STATE_Skill;
	public const int HALFCD = GUICamera.STATE_ColdTimeHalf;
}

/// <summary>角色的選取狀態(CharaControl.SetSelected)</summary>
public class SEL
{
	/// <summary>
	/// NONE is -1, which keeps it outside the non-negative ME and ENEMY values.
	/// </summary>
	public const int NONE = -1;
	public const int ME = 0;
	public const int ENEMY = 1;
}

/// <summary>觸控使用的特效(EffectManager的編號)</summary>
public class EFFECT
{
	public const int MOVE = EffectManager.Effect_ClickGround;
	public const int HP = EffectManager.Effect_HpBar;
}

/// <summary>NPC頭上的特效(EffectManager的編號)</summary>
public class EffectFlag
{
	public const int essence = 12;
}

/// <summary>觸控的輸入(InputController)</summary>
public class STATE
{
	public const int MAIN = 0;
}

/// <summary>角色的動作(CharaControl.GetActionNow)</summary>
public enum ActionState
{
	/// <summary>
	/// The members take the CharaControl action constants, so casting between ActionState and those
	/// ints keeps the value.
	/// </summary>
	Attacking = CharaControl.actionAttack,
	Moving = CharaControl.actionMove,
}

public class ActionControl
{
	public class Act
	{
		/// <summary>
		/// Null here is the idle action, not a missing value.
		/// </summary>
		public const int Null = CharaControl.actionIdle;
	}
}

/// <summary>戰鬥中的GUI視窗(GUICamera的狀態)</summary>
public enum GUINumber
{
	HeroRevive = GUICamera.STATE_HeroRevive,
	ReturnMan = GUICamera.STATE_ReturnMain,
}
