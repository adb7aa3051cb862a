/*
 * Dialog that, on Start, registers itself as the static instance, picks its background by
 * language, fills its text from UI text entry 259, then deactivates itself until shown. The
 * Chinese language uses the first material and every other language the second.
 */
using UnityEngine;

public class GUIHeroUnLockGod : MonoBehaviour
{
    public static GUIHeroUnLockGod instance = null;
    public ButtonHeroCloseUnLockGod buttonHerocloseunlockgod;
    public ButtonHeroGoToUnLockGod buttonHerogotounlockgod;
    public SpriteText HeroUnLockGodString;
    public GameObject HeroUnLockGodBack;
    public Material[] HeroUnLockGodMaterial = new Material[2];

	void Start () 
    {
        instance = this;
        SetMaterial();
        SetText();
        gameObject.SetActive(false);
    }
    public void SetText()
    {
        HeroUnLockGodString.SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
        HeroUnLockGodString.Text = TextTable.get_UITextByID(259);
    
    }

    public void SetMaterial()
    {
        if (LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese )
        {
            HeroUnLockGodBack.renderer.material = HeroUnLockGodMaterial[0];
        }
        else
        {
            HeroUnLockGodBack.renderer.material = HeroUnLockGodMaterial[1];
        }

    }
}
