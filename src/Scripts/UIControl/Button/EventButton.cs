/// <summary>
/// Calls myEvent when the pointer event matches inputType, which is PRESS by default; Start
/// registers input and then disables the component.
/// </summary>
public class EventButton : BaseButton
{
	public delegate void MyEvent();

	public MyEvent myEvent;

	public POINTER_INFO.INPUT_EVENT inputType = POINTER_INFO.INPUT_EVENT.PRESS;

	private void OnDistroy()
	{
		myEvent = null;
	}

	protected override void Start()
	{
		base.Start();
		base.enabled = false;
	}

	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt != inputType)
		{
			return;
		}
		if (myEvent != null)
		{
			myEvent();
		}
	}
}
