/*
 * Buy-gold popup: each Action picks its background material from language and MoneyPackageLevel,
 * activates itself, registers as the static instance and loads UI text entry 260.
 */
using UnityEngine;
using System;

public class GUIMainMenuBuyGold : GUIMainMenuDefault
{
    public static GUIMainMenuBuyGold instance = null;
    public ButtonCloseGUI buttonclosegui;
    public ButtonGoToBuyGold buttongotobuygold;
    public SpriteText MainMenuBuyGoldString;
    public GameObject MainMenuBuyGoldBack;
    public Material[] MoneyPackageMaterial = new Material[10];
    public override void Action(CharaControl data)
    {
        SetMaterial();
        gameObject.SetActive(true);
        instance = this;
        SetText();
    }
    public override void SetGUISize()
    {
        return;
    }

    public void SetText()
    {
        MainMenuBuyGoldString.SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
        MainMenuBuyGoldString.Text = TextTable.get_UITextByID(260);
    }
    /// <summary>
    /// Chinese uses materials 0–4 by package level and every other language uses 5–9, i.e. level +
    /// 5; e.g. level 2 in a non-Chinese language picks index 7. A level outside 0–4 matches no case
    /// and leaves the current material unchanged.
    /// </summary>
    public void SetMaterial()
    {
        if (LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese)
        {
            switch (PlayerData.MoneyPackageLevel)
            {
                case 0:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[0];
                    break;
                case 1:
                    MainMenuBuyGoldBack.renderer.material= MoneyPackageMaterial[1];
                    break;
                case 2:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[2];
                    break;
                case 3:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[3];
                    break;
                case 4:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[4];
                    break;

            }
 
        }
        else
        {
            switch (PlayerData.MoneyPackageLevel)
            {
                case 0:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[5];
                    break;
                case 1:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[6];
                    break;
                case 2:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[7];
                    break;
                case 3:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[8];
                    break;
                case 4:
                    MainMenuBuyGoldBack.renderer.material = MoneyPackageMaterial[9];
                    break;
            }
            

        }

    }

}
