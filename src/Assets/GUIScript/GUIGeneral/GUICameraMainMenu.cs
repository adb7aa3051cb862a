/*
 * Registers itself in a static field on Awake, so getGuiCamera can return its Camera. It returns
 * null once the object is destroyed.
 */
using UnityEngine;

public class GUICameraMainMenu : MonoBehaviour
{
	private static GUICameraMainMenu uiCamera;
	
	void Awake()
	{
		uiCamera = this;
	}
	
	public static Camera getGuiCamera()
	{
		if (uiCamera == null)
			return null;
		return uiCamera.GetComponent<Camera>();
	}
	
	void OnDestroy(){
		uiCamera = null;
	}
}
