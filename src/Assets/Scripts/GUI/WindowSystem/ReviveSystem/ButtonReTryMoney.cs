/*
 * Opens the retry menu and fills it for the current language and the player's money. GetReTryCash
 * works out the retry price from the stage name and a per-world price table. OnButtonRelease then
 * shows either both buttons or, when the player cannot afford it, only one centred button.
 */
using UnityEngine;

public class ButtonReTryMoney : MonoBehaviour
{
    public void OnButtonRelease()
    {
        if (LanguageManager.instance == null)
        {
            return;
        }
        // The -1 sentinel means the original sizes and positions are cached only on the first
        // press. Later presses start from these cached bases.
        if (this.ChaSize == -1f)
        {
            this.ChaTitleSize = this.RetryString[0].characterSize;
            this.ChaSize = this.RetryString[1].characterSize;
            this.RetryButton1X = this.RetryButton[1].localPosition.x;
            this.RetryString5X = this.RetryString[5].gameObject.transform.localPosition.x;
        }
        for (int i = 0; i < this.RetryString.Length; i++)
        {
            this.RetryString[i].SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
        }
        // English text is set 5 smaller than the cached base, not the current size, so repeated
        // presses do not shrink it further; for example a base of 40 gives 35 every time.
        if (LanguageManager.instance.CurLanguage == LanguageManager.Language.English)
        {
            this.RetryString[0].SetCharacterSize(this.ChaTitleSize - 5f);
        }
        else
        {
            this.RetryString[0].SetCharacterSize(this.ChaTitleSize);
        }
        for (int j = 1; j < this.RetryString.Length; j++)
        {
            if (LanguageManager.instance.CurLanguage == LanguageManager.Language.English)
            {
                this.RetryString[j].SetCharacterSize(this.ChaSize - 5f);
            }
            else
            {
                this.RetryString[j].SetCharacterSize(this.ChaSize);
            }
        }
        this.RetryMenu.SetActive(true);
        this.RetryString[0].Text = TextTable.get_UITextByID(103);
        this.RetryString[1].Text = TextTable.get_UITextByID(104);
        this.RetryString[2].Text = ButtonReTryMoney.GetReTryCash().ToString();
        // Example: money 50 and price 80 give -30, so the short-of-money layout is shown.
        if (PlayerData.money - ButtonReTryMoney.GetReTryCash() < 0)
        {
            this.RetryString[3].Text = TextTable.get_UITextByID(206);
            this.RetryString[4].Text = string.Empty;
            this.RetryString[5].Text = TextTable.get_UITextByID(0);
            // With one button left, label 5 and the remaining button are moved to x = 0 to centre
            // them.
            this.RetryString[5].gameObject.transform.localPosition = new Vector3(0f, this.RetryString[5].gameObject.transform.localPosition.y, this.RetryString[5].gameObject.transform.localPosition.z);
            this.RetryButton[0].gameObject.SetActive(false);
            this.RetryButton[1].localPosition = new Vector3(0f, this.RetryButton[1].localPosition.y, this.RetryButton[1].localPosition.z);
        }
        else
        {
            this.RetryString[3].Text = string.Empty;
            this.RetryString[4].Text = TextTable.get_UITextByID(0);
            this.RetryString[5].Text = TextTable.get_UITextByID(1);
            // Restores the x positions cached on the first press, undoing any earlier centring.
            this.RetryString[5].gameObject.transform.localPosition = new Vector3(this.RetryString5X, this.RetryString[5].gameObject.transform.localPosition.y, this.RetryString[5].gameObject.transform.localPosition.z);
            this.RetryButton[0].gameObject.SetActive(true);
            this.RetryButton[1].localPosition = new Vector3(this.RetryButton1X, this.RetryButton[1].localPosition.y, this.RetryButton[1].localPosition.z);
        }
        // The gray background's z is reset to GrayBackZ on every open.
        this.GrayBack.localPosition = new Vector3(this.GrayBack.localPosition.x, this.GrayBack.localPosition.y, this.GrayBackZ);
    }

    public static int GetReTryCash()
    {
        // With no loaded level, the price is 0.
        if (LevelLoader.instance == null)
        {
            return 0;
        }
        // Character 6 of the stage name is the world digit, and characters 7–8 are a one-based
        // two-digit index. For example '3' and "05" return RetryMoney3[4]. A name that is too
        // short or not numeric there makes Substring or int.Parse throw.
        int num = int.Parse(LevelLoader.instance.stageName.Substring(6, 1));
        int num2 = int.Parse(LevelLoader.instance.stageName.Substring(7, 2)) - 1;
        int result;
        switch (num)
        {
            case 1:
                result = EXPLists.RetryMoney1[num2];
                break;
            case 2:
                result = EXPLists.RetryMoney2[num2];
                break;
            case 3:
                result = EXPLists.RetryMoney3[num2];
                break;
            case 4:
                result = EXPLists.RetryMoney4[num2];
                break;
            case 5:
                result = EXPLists.RetryMoney5[num2];
                break;
            case 6:
                result = EXPLists.RetryMoney6[num2];
                break;
            case 7:
                result = EXPLists.RetryMoney7[num2];
                break;
            case 8:
                result = EXPLists.RetryMoney8[num2];
                break;
            case 9:
                result = EXPLists.RetryMoney9[num2];
                break;
            // World digits outside 1–9 (that is, 0) cost nothing.
            default:
                result = 0;
                break;
        }
        return result;
    }

    public GameObject RetryMenu;

    public Transform GrayBack;

    public Transform[] RetryButton = new Transform[2];

    /// <summary>
    /// Applied to the gray background's local z each time the menu opens.
    /// </summary>
    public float GrayBackZ = -1f;

    public SpriteText[] RetryString = new SpriteText[6];

    /// <summary>
    /// ChaTitleSize and ChaSize start at -1 so the first press can tell that nothing is cached yet;
    /// only ChaSize is tested.
    /// </summary>
    private float ChaTitleSize = -1f;

    private float ChaSize = -1f;

    private float RetryButton1X;

    private float RetryString5X;
}
