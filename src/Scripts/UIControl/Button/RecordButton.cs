/*
 * One save-slot button on the load screen. Start reads the slot's summary string from PlayerPrefs,
 * fills RecordInfo or hides it when the slot is empty, and then disables the component. A tap sets
 * the global StopAllInput flag and loads the slot once, choosing the next scene from the saved
 * progress step. The separate delete button asks for confirmation before erasing the slot.
 * OnDestroy clears StopAllInput so the next screen accepts input.
 */
using UnityEngine;

public class RecordButton : BaseButton
{
	public UIButton deleteRecordButton;

	[HideInInspector]
	public int fileSaveID;

	public RecordInfo recordInfo;

	private string strPlayerName = string.Empty;

	private bool booLoadRecord;

	protected override void OnDestroy()
	{
		base.OnDestroy();
		BaseButton.StopAllInput = false;
	}

	protected override void Awake()
	{
		if (LevelLoader.instance != null)
		{
			LevelLoader.instance.loading.Hide(true);
		}
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		if (LevelLoader.instance != null)
		{
			LevelLoader.instance.curLevel = "01_LoadPlayerData";
		}
		deleteRecordButton.AddInputDelegate(DeleteRecordInput);
		// The stored value is split on '_' into character ID, money and total time, in that order.
		// For example, "5_300_3725" gives ID 5, money 300 and 3725 seconds. Missing or unparsable
		// parts stay 0.
		string text = PlayerPrefs.GetString("RecordButton" + fileSaveID, "nothing");
		strPlayerName = TextTable.get_UITextByID(102) + " " + (fileSaveID + 1);
		if (text == "nothing")
		{
			recordInfo.Hide(true);
		}
		else
		{
			recordInfo.Hide(false);
			int result = 0;
			int result2 = 0;
			int result3 = 0;
			string[] array = text.Split('_');
			if (array != null)
			{
				if (array.Length > 0)
				{
					int.TryParse(array[0], out result);
				}
				if (array.Length > 1)
				{
					int.TryParse(array[1], out result2);
				}
				if (array.Length > 2)
				{
					int.TryParse(array[2], out result3);
				}
			}
			recordInfo.Set_RecordInfo(result, strPlayerName, result3, result2);
			// The slot currently in use cannot be deleted here, so its delete button is hidden.
			if (fileSaveID == PlayerData.curSaveFileID)
			{
				deleteRecordButton.Hide(true);
			}
		}
		base.enabled = false;
	}

	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		BaseButton.StopAllInput = true;
		LoadRecord();
	}

	private void DeleteRecordInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		MessageBox.Instance.AddMessage(TextTable.get_UITextByID(17), MessageWindowType.YesNo, DeleteRecord, null, 2, 1);
	}

	private void LoadRecord()
	{
		// booLoadRecord ensures the load runs only once, even if another tap reaches this method
		// before the scene changes.
		if (!booLoadRecord)
		{
			LevelLoader.instance.DestoryBaseMenuSetting();
			booLoadRecord = true;
			NewDataChecker.newCharacterState = null;
			MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);
			PlayerData.playerName = string.Copy(strPlayerName);
			PlayerData.ReadFileSaveString(fileSaveID);
			Muneris.Muneris.AddCallback(TordaVexCallback.instance.callback, new string[0]);
			switch (PlayerData.gameProcessStep)
			{
			case PlayerData.GameProcessStep.newRecord:
				if (VersionControl.UseMuneris)
				{
					Muneris.AppEvent.AppEvents.Report("PLAYER_START_TUTORIAL");
				}
				LevelLoader.instance.Load_OpenMovie();
				break;
			case PlayerData.GameProcessStep.op:
				if (VersionControl.UseMuneris)
				{
					Muneris.AppEvent.AppEvents.Report("TUTORIAL_STEP01");
				}
				LevelLoader.instance.Load_TutorialGame();
				break;
			case PlayerData.GameProcessStep.tutorialChapter:
				LevelLoader.instance.Load_FirstChapter();
				break;
			case PlayerData.GameProcessStep.firstChapter:
				LevelLoader.instance.Load_Menu();
				break;
			default:
				LevelLoader.instance.Load_Menu();
				break;
			}
		}
	}

	private void DeleteRecord()
	{
		strPlayerName = string.Empty;
		PlayerData.DeleteSavedFile(fileSaveID);
		recordInfo.Hide(true);
	}
}
