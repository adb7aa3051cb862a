/**
 * GUISelectPC.cs
 * 
 **/
using UnityEngine;
using System.Collections;

/// <summary>
/// Slides the character-select strip up and down from the position recorded at Start. PopUp and
/// PopDown call popUp and popDown by name through SendMessage, so the method names must match those
/// strings.
/// </summary>
public class GUISelectPC : MonoBehaviour {
	
	public GameObject OffButton;
	public GameObject OnButton;
	private static UnityEngine.Vector3 defaultPos;
	private float offset = 4;
	private float moveTime = 0.4f;
	private static GUISelectPC control;
	
	public ButtonSelectPC[] SelectButton = new ButtonSelectPC[4];
	
	// Use this for initialization
	void Start () {
		control = GetComponent<GUISelectPC>();
		OffButton.SetActive(false);
		OnButton.SetActive(true);
		defaultPos = transform.position;
	}
	
	public static void PopUp(){
		control.SendMessage("popUp");
	}
	
	public static void PopDown(){
		control.SendMessage("popDown");
	}
	
	public static void SetYOff(float y){
		// The offset is applied to the recorded default position, so repeated calls replace each
		// other instead of adding up.
		control.transform.position = new UnityEngine.Vector3(defaultPos.x, defaultPos.y + y, defaultPos.z);
	}
	
	public IEnumerator popUp(){
		for(int i = 0; i < SelectButton.Length; i++){
			SelectButton[i].gameObject.SetActive(false);
		}
		
		// Only the first min(4, character count) buttons come back, each with its portrait. With
		// two characters, buttons 0 and 1 are shown and 2 and 3 stay hidden.
		for(int i = 0; i < SelectButton.Length && i < ChaData.charaControls.Length; i++){
			SelectButton[i].gameObject.SetActive(true);
			SelectButton[i].renderer.material.mainTexture = ChaData.charaControls[i].PCIcon;
		}
		
		OnButton.SetActive(false);
		
		iTween.MoveTo(gameObject, defaultPos + UnityEngine.Vector3.up * offset, moveTime);
		// OffButton appears only after the tween's duration, and OnButton does the same in
		// popDown.
		yield return new WaitForSeconds(moveTime);
		
		OffButton.SetActive(true);
	}
	
	public IEnumerator popDown(){
		
		OffButton.SetActive(false);
		
		iTween.MoveTo(gameObject, defaultPos, moveTime);
		yield return new WaitForSeconds(moveTime);
		
		OnButton.SetActive(true);
	}
}
