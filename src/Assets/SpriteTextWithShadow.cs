/*
 * Keeps a main SpriteText and its shadow copies in step, so that text, hiding and the
 * small-position flag go to all of them. Initialize runs from Awake and collects each one's
 * LanguageChanger, main first and then the shadows in order. SetText calls Change(false) on each
 * of them before writing the text. Disabling the component clears every text to null.
 */
using UnityEngine;

public class SpriteTextWithShadow : MonoBehaviour {
	
	public string Text{
		get{
			return spriteText.text;
		}
		set{
			SetText(value);
		}
	}

	public SpriteText spriteText;

	public SpriteText[] shadow;
	private LanguageChanger[] languageChangers;
	
	public Renderer TextRenderer{
		get{
			return spriteText.renderer;
		}
	}
	
	void OnDisable()
	{
		if(spriteText != null)
		{
			spriteText.text = null;
		}
		
		if(shadow != null)
		{
			for(int i=0; i<shadow.Length; i++)
			{
				shadow[i].text = null;
			}
		}
	}
	
	bool booIsInitailized = false;
	void Awake()
	{
		if(!booIsInitailized) Initialize();
	}

	public void Initialize () {

		// Slot 0 holds the main text's changer and slot i holds shadow[i-1]'s. An entry is null
		// when that object has no LanguageChanger component.
		languageChangers = new LanguageChanger[shadow.Length + 1];
		languageChangers[0] = spriteText.GetComponent<LanguageChanger>();
		for(int i=1; i<shadow.Length+1; i++)
		{
			languageChangers[i] = shadow[i-1].GetComponent<LanguageChanger>();
		}
		
		booIsInitailized = true;
	}
	
	public bool IsHidden(){
		return spriteText.IsHidden();
	}

	public void SetText( string _text ){
		if(languageChangers != null)
		{
			for(int i=0; i<languageChangers.Length; i++)
			{
				if(languageChangers[i] != null)
					languageChangers[i].Change(false);
			}
		}
		for(int i=0; i<shadow.Length; i++)
		{
			if(shadow[i] != null)
				shadow[i].Text = _text;
		}
		if(spriteText != null)
			spriteText.Text = _text;	
	}
	
	public void SetTextColor(Color color)
	{
		spriteText.Color = color;
	}
	
	public void Hide( bool hideState ){
		spriteText.Hide(hideState);
		for(int i=0; i<shadow.Length; i++)
		{
			shadow[i].Hide(hideState);
		}
	}
	
	public void SetSmallPos(bool isSmallPos)
	{
		for(int i=0; i<languageChangers.Length; i++)
		{
			languageChangers[i].IsSmallPos = isSmallPos;
		}
	}
}
