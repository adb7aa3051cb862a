/*
 * Defines the button wrapper and the message kinds that MessageBox queues. MessageContent.Show is
 * a fixed sequence: it sets the button label ids, refreshes every LanguageChanger, then calls the
 * virtual SetActiveObject and ProccessContent. SetActiveObject picks which texts and icon are
 * visible. ProccessContent fills the texts, measures their rendered bounds and sizes the frame
 * through WindowSizeHandler. It then stacks the parts downward from the top edge and places or
 * hides the buttons. The icon and title subclasses override both steps and extend ClearContent,
 * which MessageBox calls when it drops an item.
 */
using UnityEngine;

public class MessageButton : MonoBehaviour
{
	public SpriteText buttonText;
	
	public UIButton button;
	
	GameObject buttonGameObject;

	/// <summary>
	/// buttonGameObject is first assigned inside Hide, and activeInHierarchy also reports hidden
	/// when a parent is inactive.
	/// </summary>
	public bool IsHidden()
	{
		return !buttonGameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// Hides the label through its own Hide and toggles the button's object. Passing true hides,
	/// false shows.
	/// </summary>
	public void Hide(bool hideState)
	{
		buttonText.Hide(hideState);
		
		if(buttonGameObject == null)
			buttonGameObject = button.gameObject;
		
		buttonGameObject.SetActive(!hideState);
	}
}

public class MessageContent 
{
	public delegate void PressOKDelegate();
	public delegate void PressNoDelegate();
	
	public PressOKDelegate pressOK;
	public PressNoDelegate pressNo;
	
	public string firstString;
	
	public  MessageWindowType type;
	
	
	/// <summary>
	/// Text ids handed to yesLang and noLang. ClearContent restores them to 2 and 1.
	/// </summary>
	public int OkButtonText = 2;
	public int NoButtonText = 1;
	
	public void Show( MessageBox messageBox)
	{
		// The ids are set before Change(true) runs, so the button labels refresh with this
		// message's ids.
		messageBox.yesLang.textID = OkButtonText;
		messageBox.noLang.textID = NoButtonText;
		
		for(int i=0; i < messageBox.languageChangers.Length; i++)
		{
			messageBox.languageChangers[i].Change(true);
		}
		
		SetActiveObject(messageBox);
		ProccessContent(messageBox);
	
		messageBox.currentWindowType = type;
		messageBox.PlayePopAnimation();
		
	}
	
	/// <summary>
	/// Base layout shows only the main text: the text under the icon, the title and the icon are
	/// turned off.
	/// </summary>
	protected virtual void SetActiveObject(MessageBox messageBox)
	{
		messageBox.ActiveAllContentObject(true);
		
		messageBox.spriteTexts[1].gameObject.SetActive(false);
		messageBox.spriteTexts[2].gameObject.SetActive(false);
		messageBox.iconTrans.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Example: text bounds 200x40 with buttonBetweenDis 100 and buttonHeight 60 gives height 200
	/// and width 200+2*20=240. The text sits at y=100, the top edge, with z=-1 to draw in front.
	/// The button row goes to 100-(100+40+30)=-70.
	/// </summary>
	protected virtual void ProccessContent(MessageBox messageBox)
	{
		messageBox.spriteTexts[0].Text = firstString;
		
		
		Vector2 newWinSize = Vector2.zero;
		Vector2 firstStringSize  = messageBox.spriteTexts[0].GetComponent<MeshRenderer>().bounds.size;
				
		
		////設定視窗大小/////
		if(type != MessageWindowType.OnlyInfo)
		{
			newWinSize.y = firstStringSize.y + messageBox.buttonBetweenDis + messageBox.buttonHeight;
		}
		else
		{
			newWinSize.y = firstStringSize.y ;
		}
		
		// Width starts at zero, so the measured text width is taken before side margins are added.
		if(firstStringSize.x > newWinSize.x)
		{
			newWinSize.x = firstStringSize.x;
		}
		
		newWinSize.x += messageBox.widthSpace * 2f;
		
		if(newWinSize.x < messageBox.minWidth)
		{
			newWinSize.x = messageBox.minWidth;
		}
		
		// OnlyInfo windows skip the minimum height and fit the text exactly.
		if(type != MessageWindowType.OnlyInfo && newWinSize.y < messageBox.minHeight)
		{
			newWinSize.y = messageBox.minHeight;
		}
		
		messageBox.sizeHandler.AdjustSize(newWinSize.x, newWinSize.y);
		/////////////////////
		
		////第一個字串///
		Vector3 tempPos = Vector3.up* newWinSize.y * 0.5f + Vector3.forward * -1f;
		messageBox.spriteTexts[0].transform.localPosition = tempPos;
		////////////////
		
		if(type != MessageWindowType.OnlyInfo)
		{
			// Puts the row's centre half a button height below the gap under the text.
			tempPos.y -= messageBox.buttonBetweenDis + firstStringSize.y + messageBox.buttonHeight * 0.5f;
			SetButtonPos(messageBox, tempPos);
		}
		else
		{
			HideButton(messageBox);
		}
	}
	
	/// <summary>
	/// Clears every text in the box, not only the ones this content filled, and nulls both
	/// callbacks.
	/// </summary>
	public virtual void ClearContent(MessageBox messageBox)
	{
		for(int i=0; i < messageBox.spriteTexts.Length; i++)
		{
			messageBox.spriteTexts[i].text = null;
		}
		
		pressOK = null;
		pressNo = null;
		firstString = null;

		OkButtonText = 2;
		NoButtonText = 1;
	}


	/// <summary>
	/// Places the button row, then moves the OK button onto yesPos (next to No) or okPos (alone).
	/// The world position is set before reparenting, so the button lands exactly on the anchor.
	/// </summary>
	protected void SetButtonPos( MessageBox messageBox , Vector3 newPos)
	{
		messageBox.buttonTrans.localPosition = newPos;
		
		if(type == MessageWindowType.YesOrNo)
		{
			messageBox.okButton.transform.position = messageBox.yesPos.position;
			messageBox.okButton.transform.parent = messageBox.yesPos;
			messageBox.okButton.Hide(false);
			messageBox.noButton.Hide(false);
		}
		else
		{
			messageBox.okButton.transform.position = messageBox.okPos.position;
			messageBox.okButton.transform.parent = messageBox.okPos;

			messageBox.okButton.Hide(false);
			messageBox.noButton.Hide(true);
		}
		
	}
	
	
	protected void HideButton(MessageBox messageBox)
	{
		messageBox.noButton.Hide(true);
		messageBox.okButton.Hide(true);
	}
} // end of MessageContent

public class MessageIconContent : MessageContent
{
	/// <summary>
	/// Texture side length that maps to scale 1, and also the smallest icon height used in layout.
	/// </summary>
	const float MIN_ICON_SIZE = 160f;
	
	public string secondString;
	public string texturePath;
	
	protected Texture iconTexture;
	float iconBetweenDis = 20f;
	
	/// <summary>
	/// Shows the main text, the icon and the text under it, and hides only the title.
	/// </summary>
	protected override void SetActiveObject(MessageBox messageBox)
	{
		messageBox.ActiveAllContentObject(true);
		
		messageBox.spriteTexts[2].gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Example: a 320x240 texture gives scale (2,1.5,1) and an icon height of 240. A 128x256
	/// texture has x scale 0.8, so both fall back to scale 1 and height 160. With no texture found,
	/// the height stays 160 and the material and scale are left unchanged.
	/// </summary>
	protected override void ProccessContent(MessageBox messageBox)
	{
		messageBox.spriteTexts[0].Text = firstString;
		messageBox.spriteTexts[1].Text = secondString;
		
		
		float realIconSize = MIN_ICON_SIZE;
		
		
		////調整圖片大小///		
		iconTexture = Resources.Load(texturePath) as Texture;
		
		if(iconTexture != null)
		{
			messageBox.iconMaterial.mainTexture =  iconTexture;
			realIconSize = iconTexture.height;
			
			Vector3 scale = new  Vector3((float)iconTexture.width/MIN_ICON_SIZE, (float)iconTexture.height/MIN_ICON_SIZE, 1f);
			
			if(scale.x >= 1f && scale.y >=1f)
			{
				messageBox.iconTrans.localScale = scale;
			} 
			else
			{
				messageBox.iconTrans.localScale = Vector3.one;
				realIconSize = MIN_ICON_SIZE;
			}
		}
		else {
			Debug.LogWarning(texturePath + " can't find texture");
		}
		
			
		Vector2 		firstStringSize  = messageBox.spriteTexts[0].GetComponent<MeshRenderer>().bounds.size;
		Vector3 		secondStringSize =  messageBox.spriteTexts[1].GetComponent<MeshRenderer>().bounds.size;
				
		Vector3 		tempPos = Vector3.zero;

		// Vertical stack: main text, gap, icon, gap, second text. The window width is the wider of
		// the two texts.
		tempPos.y = firstStringSize.y + iconBetweenDis + realIconSize + iconBetweenDis + secondStringSize.y;
		
		if(firstStringSize.x > tempPos.x)
		{
			tempPos.x = firstStringSize.x;
		}
		
		if(secondStringSize.x > tempPos.x)
		{
			tempPos.x = secondStringSize.x;
		}
		
		tempPos.x += messageBox.widthSpace *2f ;
		tempPos.y += messageBox.buttonBetweenDis + messageBox.buttonHeight;
		
		if(tempPos.x < messageBox.minWidth)
		{
			tempPos.x = messageBox.minWidth;
		}
		
		if(type != MessageWindowType.OnlyInfo && tempPos.y < messageBox.minHeight)
		{
			tempPos.y = messageBox.minHeight;
		}
		
		messageBox.sizeHandler.AdjustSize(tempPos.x ,tempPos.y);
		/////////
		
		////第一個字串///
		Vector3 nextPos = Vector3.up* tempPos.y * 0.5f + Vector3.forward * -1f;
		messageBox.spriteTexts[0].transform.localPosition = nextPos;
		////////////////
		
		////圖片位置////
		nextPos.y -= firstStringSize.y + iconBetweenDis + realIconSize * 0.5f;
		messageBox.iconTrans.localPosition = nextPos;
		////////////
		
		
		////第二個字串///
		nextPos.y -= realIconSize * 0.5f + iconBetweenDis;
		messageBox.spriteTexts[1].transform.localPosition = nextPos;
		////////////
		
		if(type != MessageWindowType.OnlyInfo)
		{
			nextPos.y -= messageBox.buttonBetweenDis + messageBox.buttonHeight * 0.5f + secondStringSize.y ;
			SetButtonPos(messageBox, nextPos);
		}
		else
		{
			HideButton(messageBox);
		}
		
	}
	
	/// <summary>
	/// Also drops the shared material's texture, so a later icon-less message does not show the old
	/// picture.
	/// </summary>
	public override void ClearContent(MessageBox messageBox)
	{
		base.ClearContent(messageBox);
		
		messageBox.iconMaterial.mainTexture = null;
		iconTexture = null;
		secondString = null;
		texturePath = null;
	}
	
} // end of MessageIconContent

public class MessageTitleContent : MessageContent
{
	public string titleString;
	
	/// <summary>
	/// Gap between the title and the main text.
	/// </summary>
	float titleSpace = 20f;
	
	protected override void SetActiveObject(MessageBox messageBox)
	{
		messageBox.ActiveAllContentObject(true);
		messageBox.spriteTexts[1].gameObject.SetActive(false);
		messageBox.iconTrans.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The title sits at the top edge, and the main text sits titleSpace plus the title height
	/// below it. The width is the wider of the two texts plus margins.
	/// </summary>
	protected override void ProccessContent(MessageBox messageBox)
	{
		messageBox.spriteTexts[0].Text = firstString;
		messageBox.spriteTexts[2].Text = titleString;
		
		Vector2 newWinSize = Vector2.zero;
		Vector2 firstStringSize  = messageBox.spriteTexts[0].GetComponent<MeshRenderer>().bounds.size;
		Vector2 titleStringSize =  messageBox.spriteTexts[2].GetComponent<MeshRenderer>().bounds.size;
				
		
		if(type != MessageWindowType.OnlyInfo)
		{
			newWinSize.y = titleStringSize.y + titleSpace + 
							firstStringSize.y + 
							messageBox.buttonBetweenDis + messageBox.buttonHeight;
		}
		else
		{
			newWinSize.y = titleStringSize.y + titleSpace + 
							firstStringSize.y;
		}
		
		if(firstStringSize.x > newWinSize.x)
		{
			newWinSize.x = firstStringSize.x;
		}
		if(titleStringSize.x > newWinSize.x)
		{
			newWinSize.x = titleStringSize.x;
		}
		
		newWinSize.x += messageBox.widthSpace * 2f;
		
		if(newWinSize.x < messageBox.minWidth)
		{
			newWinSize.x = messageBox.minWidth;
		}
			
		if(type != MessageWindowType.OnlyInfo && newWinSize.y < messageBox.minHeight)
		{
			newWinSize.y = messageBox.minHeight;
		}
		
		messageBox.sizeHandler.AdjustSize(newWinSize.x ,newWinSize.y);

		Vector3 nextPos = Vector3.up* newWinSize.y * 0.5f + Vector3.forward * -1f;
		messageBox.spriteTexts[2].transform.localPosition = nextPos;
		
		nextPos.y -= titleSpace + titleStringSize.y;
		messageBox.spriteTexts[0].transform.localPosition = nextPos;
		
		if(type != MessageWindowType.OnlyInfo)
		{
			nextPos.y -= messageBox.buttonBetweenDis + firstStringSize.y + messageBox.buttonHeight * 0.5f;
			SetButtonPos(messageBox, nextPos);
		}
		else
		{
			HideButton(messageBox);
		}
		
	}
	
	public override void ClearContent (MessageBox messageBox)
	{
		base.ClearContent (messageBox);
		titleString = null;
	}
} // end of class
