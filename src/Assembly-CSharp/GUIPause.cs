/**
 * GUIPause.cs
 * 
 **/

using UnityEngine;

/// <summary>
/// Pause panel. Action saves the current timeScale in PreTimeScale, freezes time and shows the GM
/// list only when GM commands are enabled.
/// </summary>
public class GUIPause : GUIDefault {

	public GameObject GMList;
	private float _PreTimeScale;
	public static GUIPause instanse;

	public float PreTimeScale{
		get{return _PreTimeScale;}
		set{_PreTimeScale = value;}
	}
	
	// Use this for initialization
	void Start () {
		instanse = this;
	}
	
	public override void Action(CharaControl data){
		PreTimeScale = Time.timeScale;
		Time.timeScale = 0;
		if(GMList!=null){
			if(GMCommand.GMCommandEnabled){
				GMList.SetActive(true);
			}else{
				GMList.SetActive(false);
			}
		}
		
	}
	
	public override void SetGUISize(){
		
	}
	
	void Update () {	
		// Update runs each frame even at timeScale 0, so the panel hides itself as soon as
		// timeScale goes above zero.
		if(Time.timeScale > 0){
			gameObject.SetActive(false);
		}
	}
}
