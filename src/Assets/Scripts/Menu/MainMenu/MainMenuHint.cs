/*
 * Positions a hint finger and sets shadowed hint text looked up in TextTable by ID; Initialize
 * only prepares textWithShadow.
 */
using UnityEngine;

public class MainMenuHint : MonoBehaviour 
{
	public Transform fingerTrans;
	public SpriteTextWithShadow textWithShadow;
	public LanguageChanger hintText;
	public LanguageChanger textShadow;
	
	public void Initialize()
	{
		textWithShadow.Initialize();
	}
	
	public void SetFingerPos(Vector3 fingerPos)
	{
		fingerTrans.position = fingerPos;
	}
	
	public void SetHintText(int textID)
	{
		textWithShadow.SetText(TextTable.get_UITextByID(textID));
	}
}
