/*
 * Static helpers over Unity touch input. Each phase check returns false when there are fewer than
 * num+1 touches. Otherwise it tests that touch for Began, for held (Stationary or Moved), or for
 * Ended. getPosition caches the touch's fingerId and position in the static fields.
 */
using UnityEngine;

public static class InputController {
	public static int TouchCount = 0;
	public static Vector3 position;
	public static int mousebuttonnow;
	public static int fingerId;
	public static int getTouchCount(int mousebutton){
			return Input.touchCount;
	}
	
    public static bool getTouchDown(int num) {
		if(Input.touchCount > num){
			if(Input.GetTouch(num).phase == TouchPhase.Began){
				
				return true;
			}
		}
		return false;
    }
    public static bool getTouch(int num) {
		if(Input.touchCount > num){
			// A Canceled touch counts as neither held nor ended.
			if(Input.GetTouch(num).phase == TouchPhase.Stationary || Input.GetTouch(num).phase == TouchPhase.Moved){
				return true;
			}
		}
		return false;
    }
    public static bool getTouchUp(int num) {
		if(Input.touchCount > num){
			if(Input.GetTouch(num).phase == TouchPhase.Ended){
				return true;
			}
		}
		return false;
    }
    /// <summary>
    /// Unlike the phase checks this does no count check, so callers must first ensure num &lt;
    /// Input.touchCount.
    /// </summary>
    public static Vector3 getPosition(int num) {
			fingerId = Input.GetTouch(num).fingerId;
			position = Input.GetTouch(num).position;
			return position;
    }
}
