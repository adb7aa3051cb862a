/*
 * Mirrors the HP bar of ChaData.charaControls[target] on a team icon, copying its front and
 * trailing fill from GetBar each frame and placing them with its own ZeroPos.
 */
using UnityEngine;

public class HPBarForTeamIcon : MonoBehaviour {
	private const float DisRedSpeed = 0.3f;
	
	public Transform FrontBar;
	public Transform CutBar;
	public int target;
	public float ZeroPos = -0.5f;
	
	void Update () {
		float[] hp = ChaData.charaControls[target].hpBar.GetBar();
		
		SetBar(FrontBar, hp[0]);
		
		SetBar(CutBar, hp[1]);
	}
	
	public void SetBar(Transform Bar, float percent)
	{
		Bar.localScale = new Vector3 (percent, Bar.localScale.y, Bar.localScale.z);
		Bar.localPosition = new Vector3 (ZeroPos * (1f - percent), Bar.localPosition.y, Bar.localPosition.z);
	}
	
}
