/// <summary>
/// Fires plusEvent on PRESS. SetButtonEnableState stores PlusState and plays PlayAnim(0, 0) when
/// enabled or PlayAnim(0, 1) when disabled, and Start shows the latter. ProcessInput does not read
/// PlusState.
/// </summary>
public class PlusButton : BaseButton
{
	public delegate void PlusDelegate();

	public PlusDelegate plusEvent;

	public PackedSprite plusSprite;

	private bool booPlusState;

	public bool PlusState
	{
		get
		{
			return booPlusState;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		plusEvent = null;
	}

	protected override void Start()
	{
		base.Start();
		plusSprite.PlayAnim(0, 1);
	}

	public void SetButtonEnableState(bool enableState)
	{
		booPlusState = enableState;
		if (enableState)
		{
			plusSprite.PlayAnim(0, 0);
		}
		else
		{
			plusSprite.PlayAnim(0, 1);
		}
	}

	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS || plusEvent == null)
		{
			return;
		}
		plusEvent();
	}
}
