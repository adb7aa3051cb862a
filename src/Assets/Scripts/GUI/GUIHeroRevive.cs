/*
 * Shows the hero-revive popup when a player character goes down: Action pauses the game by setting
 * Time.timeScale to 0, resets the visible controls and picks one of two layouts from
 * VersionControl.UsePictureVer, then SetText fills the labels. The static fields carry state
 * across the popup's life: control is the fallen character, ReviveTimeScale is the time scale
 * before the pause, and instance is the open popup. EscToCloseUIAndKillChar ends the popup by
 * killing the character, restoring the saved time scale and clearing control. OnDestroy clears
 * instance and control.
 */
using UnityEngine;

public class GUIHeroRevive : GUIDefault
{
    public ButtonUseReviveByIM buttonUserevive;
    public ButtonCancelRevive buttonCancel;
    public ButtonRevivedConfirm buttonRevived;
    public ButtonReviveFailure buttonReviveFailure;

    public ButtonExtraCPuse buttonExtraCPuse;
    public ButtonExtraCPcancel buttonExtraCPcancel;
    public ButtonExtraCPConfirm buttonExtraCPConfirm;
    public ButtonExtraCPFailure buttonExtraCPFailure;

    public GameObject ChargingPointsPicture;
    public ButtonUseReviveByIMPicture buttonUserevivepicture;
    /// <summary>
    /// Only entries 10 and 11 are read here, chosen by the current language in the picture layout.
    /// </summary>
    public Material[] HRAllMaterial = new Material[18];

    public ButtonNewCloseHeroRevive buttonNewClose;
    public ButtonECPusePicture buttonECPusePicture;
    public ButtonECPcancelPicture buttonECPcancelPicture;
    public GameObject HeroReviveBack;

    /// <summary>
    /// Action sets which of the ten labels are visible, and SetText writes text into all ten.
    /// </summary>
    public SpriteText[] HeroReviveString = new SpriteText[10];

	[HideInInspector]
    public static CharaControl control;
	/// <summary>
	/// Holds the time scale from just before Action paused the game, so EscToCloseUIAndKillChar can
	/// restore it.
	/// </summary>
	public static float ReviveTimeScale;
	public static bool DoNotRepeatCalled = false;
    /// <summary>
    /// Action sets this to HeroRevive only in the picture layout; the text layout leaves it as it
    /// was.
    /// </summary>
    public static ExtraCPAbility useCPNum = ExtraCPAbility.Nothing;
	
    public static GUIHeroRevive instance = null;
    public override void Action(CharaControl data)
    {
        // Assigned on every open and cleared in OnDestroy.
        instance = this;
        gameObject.SetActive(true);

        // Result and extra-CP controls start hidden on each open, so a state shown earlier does
        // not carry over.
        buttonRevived.gameObject.SetActive(false);
		
		buttonExtraCPuse.gameObject.SetActive(false);
		buttonExtraCPcancel.gameObject.SetActive(false);
		buttonExtraCPConfirm.gameObject.SetActive(false);
		buttonExtraCPFailure.gameObject.SetActive(false);
		
        buttonECPusePicture.gameObject.SetActive(false);
        buttonECPcancelPicture.gameObject.SetActive(false);
        buttonReviveFailure.gameObject.SetActive(false);
        HeroReviveString[3].gameObject.SetActive(false);
        HeroReviveString[4].gameObject.SetActive(false);
        HeroReviveString[5].gameObject.SetActive(false);
        HeroReviveString[6].gameObject.SetActive(false);
        HeroReviveString[8].gameObject.SetActive(false);

		// Must be read before timeScale is set to 0; if Action ran again while paused, this would
		// store 0 and the later restore would keep the game paused.
		ReviveTimeScale = Time.timeScale;
        Time.timeScale = 0;
		
		// The picture layout swaps the text buttons and labels 0, 1, 2 and 7 for the picture
		// button, the close button and label 9.
		if (VersionControl.UsePictureVer)
        {
            useCPNum = ExtraCPAbility.HeroRevive;

            if (LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese )
            {
                ChargingPointsPicture.renderer.material = HRAllMaterial[10];
            }
            else
            {
                ChargingPointsPicture.renderer.material = HRAllMaterial[11];
            }
            ChargingPointsPicture.SetActive(true);
            buttonCancel.gameObject.SetActive(false);
            buttonUserevive.gameObject.SetActive(false);
            buttonNewClose.gameObject.SetActive(true);
            buttonUserevivepicture.gameObject.SetActive(true);
            HeroReviveString[0].gameObject.SetActive(false);
            HeroReviveString[1].gameObject.SetActive(false);
            HeroReviveString[2].gameObject.SetActive(false);
            HeroReviveString[7].gameObject.SetActive(false);
            HeroReviveString[9].gameObject.SetActive(true);
            // These fixed positions and this scale are set only here; the text branch does not put
            // them back.
            buttonECPusePicture.gameObject.transform.localPosition = new Vector3(-0.0053f, 0.6f, -0.742f);
            HeroReviveString[9].gameObject.transform.localPosition = new Vector3(0.0016f, 1.148f, -0.728f);
            HeroReviveBack.transform.localScale= new Vector3(7f,1f,6.4f);
        }
        else
        {
            ChargingPointsPicture.SetActive(false);
            buttonCancel.gameObject.SetActive(true);
            buttonUserevive.gameObject.SetActive(true);
            buttonNewClose.gameObject.SetActive(false);
            buttonUserevivepicture.gameObject.SetActive(false);
            HeroReviveString[0].gameObject.SetActive(true);
            HeroReviveString[1].gameObject.SetActive(true);
            HeroReviveString[2].gameObject.SetActive(true);
            HeroReviveString[7].gameObject.SetActive(true);
            HeroReviveString[9].gameObject.SetActive(false);
        }
        // Called last, after visibility is set, to fill the texts for whichever layout is showing.
        SetText();
		
    }
	
	public override void SetGUISize()
    {
        // Left empty on purpose; the layout is fixed by Action.
        return;
    }
	
	public void SetText()
    {
		// With no character set, fonts and texts are left unchanged.
		if (control != null)
        {

            for (int i = 0; i < HeroReviveString.Length; i++)
            {
                HeroReviveString[i].SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
            }

            HeroReviveString[0].Text = TextTable.get_UITextByID(0);
            HeroReviveString[1].Text = TextTable.get_UITextByID(1);

            string s221 = TextTable.get_UITextByID(221);
            string s222 = TextTable.get_UITextByID(222);

            // Resolves the fallen character's name through the player's PC list and the character
            // table.
            GoodGuy goodguy = GoodGuyTable.get_GoodGuy(PlayerData.PCList[((PCControl)control).PCID].ChaID);
            // Both strings carry the placeholder "****", which is replaced by the hero's name.
            s221 = s221.Replace("****", TextTable.get_CharacterTextByID(goodguy.nameID));
            s222 = s222.Replace("****", TextTable.get_CharacterTextByID(goodguy.nameID));

            HeroReviveString[2].Text = s221;
            HeroReviveString[3].Text = TextTable.get_UITextByID(0);
            HeroReviveString[4].Text = s222;
            HeroReviveString[5].Text = TextTable.get_UITextByID(106);
            HeroReviveString[6].Text = TextTable.get_UITextByID(105);

            HeroReviveString[7].Text = TextTable.get_UITextByID(247);

            HeroReviveString[8].Text = TextTable.get_UITextByID(249);
            HeroReviveString[9].Text = TextTable.get_UITextByID(261);
        }
    }
	
	void OnDestroy()
    {
        instance = null;
		control=null;
    }
	
	/// <summary>
	/// Requires control to be set, because it is dereferenced first; it also unpauses the game and
	/// closes the popup.
	/// </summary>
	public void EscToCloseUIAndKillChar()
    {
		control.NecessarilyDeath(true);
		Time.timeScale = ReviveTimeScale;
		GUICamera.DisableGUI(9);
		control=null;
    }

}
