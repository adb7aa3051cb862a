/*
 * Base for per-screen-shape UI tweaks: Start applies the stored frame version once, then disables
 * Update.
 */
using UnityEngine;

public class GameUIFrame : MonoBehaviour {
	public bool ipad;
	public bool betweenIpadAndIphone5;
	public bool iphone5;
	public bool biggerIphone5;
	public virtual void Start () {
		ChangeFrameVertion(SystemData.uiFrameVertion);
		enabled = false;
	}

	public virtual void ChangeFrameVertion(GameUIFrameVersion vertion)
	{
	}
}
