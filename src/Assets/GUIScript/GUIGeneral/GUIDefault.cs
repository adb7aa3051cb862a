/*
 * Base for panels that GUICamera shows: Action runs on each show, and SetGUISize runs from
 * GUICamera.Awake.
 */
using UnityEngine;

public abstract class GUIDefault : MonoBehaviour{
	public abstract void Action(CharaControl data);
	public abstract void SetGUISize();
}
