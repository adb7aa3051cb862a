/*
 * Base type that main-menu panels implement so the controller can drive them.
 */
using UnityEngine;

public abstract class GUIMainMenuDefault : MonoBehaviour {
	public abstract void Action(CharaControl data);
	public abstract void SetGUISize();
}
