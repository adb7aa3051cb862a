/*
 * Story-skip button kept as a static instance. Awake sets its texture by language, and release
 * tells the current area to skip its story.
 */
using UnityEngine;

public class ButtonSkip : MonoBehaviour {

	private static ButtonSkip instance;
    public Texture[] IconImg = new Texture[2];

    public static ButtonSkip Instance
    {
        get
        {
            return instance;
        }
    }

    private GameObject myGameObject;

    public GameObject MyGameObject
    {
        get
        {
            return myGameObject;
        }
    }

    void OnDestroy()
    {
        // Clears the texture references and the static so neither outlives the object.
        if (IconImg != null)
        {
            for (int i = 0; i < IconImg.Length; ++i)
            {
                IconImg[i] = null;
            }
        }
        instance = null;
    }


    void Awake()
    {
        instance = this;
        myGameObject = this.gameObject;
        // Without a LanguageManager the material keeps its default texture. Chinese uses
        // IconImg[0]; any other language uses IconImg[1].
        if (LanguageManager.instance == null)
        {
            return;
        }
        if (LanguageManager.instance.CurLanguage == LanguageManager.Language.Chinese)
        {
            this.gameObject.renderer.material.mainTexture = IconImg[0];
        }
        else
        {
            this.gameObject.renderer.material.mainTexture = IconImg[1];
        }
    }
	
	public void OnButtonRelease()
	{
        MapData.Areas[StateControl.AreaNow].SendMessage("SkipStory");
	}
}
