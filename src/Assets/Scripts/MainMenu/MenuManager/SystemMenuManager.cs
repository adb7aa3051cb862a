/*
 * Settings menu for language, music and sound. InitailzeCustomData marks the buttons that match
 * the values in menuDataCenter and wires each button's selectedEvent to a handler that writes the
 * choice back. Awake hides the language row outside the Taiwan build or on the ovi market. Changes
 * are written to disk only when the menu is disabled.
 */
using UnityEngine;

public class SystemMenuManager : MenuManager
{
	public SelectableTwoStateButton chineseButton;
	public SelectableTwoStateButton chinaButton;
	public SelectableTwoStateButton englishButton;
    public SelectableTwoStateButton openMusicButton;
    public SelectableTwoStateButton closeMusicButton;
    public SelectableTwoStateButton openVolumnButton;
    public SelectableTwoStateButton closeVolumnButton;

    public GameObject LanguageSelector;
    public GameObject MusicSelector;
    public GameObject VolumnSelector;

    void Awake()
    {
        if (VersionControl.VersionType != VersionControl.VersionVer.Taiwan || VersionControl.iapMarket == IAPMarket.ovi)
        {
            // The check skips the shift when the selector is already inactive. Music moves up 200
            // units and volume 100, filling the space left by the language row.
            if (LanguageSelector.activeInHierarchy)
            {
                LanguageSelector.SetActive(false);
                this.MusicSelector.transform.position += Vector3.up * 200.0f;
                this.VolumnSelector.transform.position += Vector3.up * 100.0f;
            }
        }
        if (VersionControl.ShowTordaVexVersion)
        {
            this.chinaButton.gameObject.SetActive(false);
        }
    }
	
	protected override void OnDisable()
	{
		// Saving here persists every change made while the menu was open.
		SystemData.SaveSystemOption();
		base.OnDisable();
	}
	
	protected override void InitailzeCustomData()
	{
		if(VersionControl.VersionType == VersionControl.VersionVer.Taiwan)
        {
            // Initial language marking is skipped when the row is hidden, but the handlers below
            // are still attached.
            if (LanguageSelector.activeInHierarchy)
            {
                switch (menuDataCenter.CurrentLanguage)
                {
                    case LanguageManager.Language.Chinese:
                        this.chineseButton.set_Selected();
                        break;
                    case LanguageManager.Language.China:
                        this.chinaButton.set_Selected();
                        break;
                    case LanguageManager.Language.English:
                        this.englishButton.set_Selected();
                        break;
                }
            }
		}
		
		this.chineseButton.selectedEvent = new SelectableTwoStateButton.SelectedDelegate(ChangeToChineseEvent);
		this.chinaButton.selectedEvent = new SelectableTwoStateButton.SelectedDelegate(ChangeToChinaEvent);
		this.englishButton.selectedEvent = new SelectableTwoStateButton.SelectedDelegate(ChangeToEnglishEvent);

        // Selections are set before selectedEvent is assigned, so no event raised by set_Selected
        // can reach these handlers during setup.
        if (this.menuDataCenter.MusicState)
            this.openMusicButton.set_Selected();
        else
            this.closeMusicButton.set_Selected();

        this.openMusicButton.selectedEvent = new SelectableTwoStateButton.SelectedDelegate(OpenMusicEvent);
        this.closeMusicButton.selectedEvent = new SelectableTwoStateButton.SelectedDelegate(CloseMusicEvent);
        if (this.menuDataCenter.VolumnState)
            this.openVolumnButton.set_Selected();
        else
            this.closeVolumnButton.set_Selected();

        this.openVolumnButton.selectedEvent = new SelectableTwoStateButton.SelectedDelegate(this.OpenVolumnEvent);
        this.closeVolumnButton.selectedEvent = new SelectableTwoStateButton.SelectedDelegate(this.CloseVolumnEvent);

        // Reports full loading progress to LevelLoader once setup is done; skipped when no loader
        // instance exists.
        if (LevelLoader.instance != null)
            LevelLoader.instance.LoadingValue = 1.0f;
    }

	protected void ChangeToChineseEvent()
	{ 
		ChangeLanguage(LanguageManager.Language.Chinese);
    }

	
	protected void ChangeToChinaEvent()
	{ 
		ChangeLanguage(LanguageManager.Language.China);
    }

	
	protected void ChangeToEnglishEvent()
	{ 
		ChangeLanguage(LanguageManager.Language.English);
    }

	/// <summary>
	/// Stores the language in menuDataCenter first, then has LanguageManager switch the displayed
	/// text.
	/// </summary>
	private void ChangeLanguage(LanguageManager.Language language)
	{
		this.menuDataCenter.CurrentLanguage = language;	
		LanguageManager.instance.Change(language);
	}
	
	/// <summary>
	/// Music and volume handlers only change menuDataCenter; OnDisable saves them.
	/// </summary>
	protected void OpenMusicEvent()
	{ 
		this.menuDataCenter.MusicState = true;
	}
	
	protected void CloseMusicEvent()
	{ 
		this.menuDataCenter.MusicState = false;
	}
	
	protected void CloseVolumnEvent()
	{
		this.menuDataCenter.VolumnState = false;
	}
	
	protected void OpenVolumnEvent()
	{
		this.menuDataCenter.VolumnState = true;
	}
}
