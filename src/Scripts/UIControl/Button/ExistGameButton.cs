/// <summary>
/// Event button whose trigger opens a yes/no message box that calls LevelLoader's ExistGame on
/// confirmation.
/// </summary>
public class ExistGameButton : EventButton
{
	protected override void Start()
	{
		base.Start();
		myEvent += TapExistGame;
	}

	protected void TapExistGame()
	{
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(42), MessageWindowType.YesNo, LevelLoader.instance.ExistGame, null, 2, 1);
	}
}
