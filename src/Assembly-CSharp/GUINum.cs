/**
 * GUINum.cs
 * 
 **/

using UnityEngine;

/// <summary>
/// Spawns floating number text by cloning two template SpriteTexts. Awake registers the instance
/// only when debug functions or GM commands are enabled; otherwise every Draw call returns null and
/// nothing is spawned.
/// </summary>
public class GUINum : MonoBehaviour {
	
	public SpriteText font;
	public SpriteText fontBig;
	public static GUINum control = null;
	
	private void Awake(){
		if( GMCommand.debugFunctionEnabled || GMCommand.GMCommandEnabled  ){
			control = this;
		}
	}
	
	public static SpriteText DrawNum(float num, UnityEngine.Vector3 pos, UnityEngine.Quaternion rotation, float UpTotal, float time){
		if(control == null){
			return null;
		}
		SpriteText font = (SpriteText)Instantiate(control.font);
		string txtNum;
		
		
		// Positive values are shown in red with a minus sign, and zero or negative values in green
		// with a plus sign after flipping the sign. For example, 12.34 gives "- 12.3 ", -5 gives
		// "+ 5.0 ", and 0 gives "+ 0.0 ".
		if(num > 0){
			txtNum = string.Format("{0:F1}", num);
			font.SetColor(Color.red);
			font.Text = "- " + txtNum + " ";
		}else{
			txtNum = string.Format("{0:F1}", -num);
			font.SetColor(Color.green);
			font.Text = "+ " + txtNum + " ";
		}
		font.transform.rotation = rotation;
		font.transform.position = pos;

		// With a time above zero, the clone destroys itself 0.1 seconds after that time. Otherwise
		// it stays until the caller removes it.
		if(time > 0){
			font.gameObject.AddComponent<DestroyWhenSet>().SetTimer(time + 0.1f);
		}

		return font;
	}
	
	/// <summary>
	/// Shows the given string in the given color. Unlike the float overload, it logs a warning
	/// before returning null.
	/// </summary>
	public static SpriteText DrawNum(string num, UnityEngine.Vector3 pos, UnityEngine.Quaternion rotation, float UpTotal, float time, Color color){
		if(control == null){
			Debug.LogWarning("control == null");
			return null;
		}
		
		if(control.font == null){
			Debug.LogWarning("control.font == null");
			return null;
		}
		
		SpriteText font = (SpriteText)Instantiate(control.font);
		font.SetColor(color);
		font.Text = num ;
		font.transform.rotation = rotation;
		font.transform.position = pos;

		if(time > 0){
			font.gameObject.AddComponent<DestroyWhenSet>().SetTimer(time + 0.1f);
		}
		
		return font;
	}
	
	public static SpriteText DrawNumBig(string num, UnityEngine.Vector3 pos, UnityEngine.Quaternion rotation, float UpTotal, float time, Color color){
		if(control == null){
			return null;
		}
		SpriteText font = (SpriteText)Instantiate(control.fontBig);
		font.SetColor(color);
		font.Text = num ;
		font.transform.rotation = rotation;
		font.transform.position = pos;

		if(time > 0){
			font.gameObject.AddComponent<DestroyWhenSet>().SetTimer(time + 0.1f);
		}
		
		return font;
	}
	
	private void OnDestroy(){
		control = null;
	}
}
