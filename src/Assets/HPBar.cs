/*
 * Draws a floating HP bar for one character. HPSet spawns the bar under the character through
 * EffectManager and picks its colored children by name prefix. FrontBar shows current HP at once,
 * while CutBar trails down to it in the DisRed coroutine. LateUpdate keeps the bar turned to the
 * camera angle and flips it below the character near the far edge. For own characters it also
 * feeds FingerControl's selection marker.
 */
using UnityEngine;
using System.Collections;

public class HPBar : MonoBehaviour
{
	private const float DisRedSpeed = 0.8f;

	public float ZeroPos = -1.05f;
	public float YHeight = 1f;
	
	private Transform Bar;
	private Transform FrontBar;
	private Transform CutBar;
	public GameObject WhiteBar;

	private float ZTriggerOff;
	private CharaControl control;

	private bool isCutting = false;
	
	public void HPSet(CharaControl cc)
	{
		control = cc;
		
		if (Bar == null) {
			Bar = EffectManager.Show (EFFECT.HP, control.trans, Vector3.up * YHeight, false);
		}

		Transform rtemp = null;

		// Own characters use the Green child as the front bar, NPCs Blue and all others Yellow,
		// and the other two colors are hidden; Red is always the trailing bar and White the
		// highlight.
		if (cc.charaLegion == PlayerData.playerID) {
			for (int i = 0; i < Bar.childCount; i ++) {
				rtemp = Bar.GetChild (i);
				if (rtemp.name.StartsWith ("Yellow")) {
					rtemp.gameObject.SetActive (false);
				} else if (rtemp.name.StartsWith ("Blue")) {
					rtemp.gameObject.SetActive (false);
				} else if (rtemp.name.StartsWith ("Green")) {
					FrontBar = rtemp;
				} else if (rtemp.name.StartsWith ("Red")) {
					CutBar = rtemp;
				} else if (rtemp.name.StartsWith ("White")) {
					WhiteBar = rtemp.gameObject;
				}
			}	
		} else if (cc.job == ChaData.Job.NPC) {
			for (int i = 0; i < Bar.childCount; i ++) {
				rtemp = Bar.GetChild (i);
				if (rtemp.name.StartsWith ("Green")) {
					rtemp.gameObject.SetActive (false);
				} else if (rtemp.name.StartsWith ("Yellow")) {
					rtemp.gameObject.SetActive (false);
				} else if (rtemp.name.StartsWith ("Blue")) {
					FrontBar = rtemp;
				} else if (rtemp.name.StartsWith ("Red")) {
					CutBar = rtemp;
				} else if (rtemp.name.StartsWith ("White")) {
					WhiteBar = rtemp.gameObject;
				}
			}
		} 

		else {
			for (int i = 0; i < Bar.childCount; i ++) {
				rtemp = Bar.GetChild (i);
				if (rtemp.name.StartsWith ("Green")) {
					rtemp.gameObject.SetActive (false);
				} else if (rtemp.name.StartsWith ("Blue")) {
					rtemp.gameObject.SetActive (false);
				} else if (rtemp.name.StartsWith ("Yellow")) {
					FrontBar = rtemp;
				} else if (rtemp.name.StartsWith ("Red")) {
					CutBar = rtemp;
				} else if (rtemp.name.StartsWith ("White")) {
					WhiteBar = rtemp.gameObject;
				}
			}	
		} 

		WhiteBar.SetActive (false);
		Bar.rotation = StateControl.CameraAngle;

		// ZTriggerOff is how far past the camera spot in z the character may go before the bar
		// moves below it. E.g. orthographic size 5, bar tilt 45°, YHeight 1 and scale 1 give 5 / 1
		// - 0.2 - 1 = 3.8.
		ZTriggerOff = Camera.main.orthographicSize / 
			Mathf.Tan (Bar.eulerAngles.x * Mathf.PI / 180) - 0.2f;
		ZTriggerOff -= YHeight / Mathf.Tan (Bar.eulerAngles.x * Mathf.PI / 180) * control.trans.localScale.x;

		SetBar (FrontBar, control.GAME_Hp / control.GAME_MaxHp);
		SetBar (CutBar, control.GAME_Hp / control.GAME_MaxHp);

		isCutting = false;
		this.enabled = true;
	}
	
	void LateUpdate()
	{
		if (Bar != null) {
			
			// Past the trigger the bar sits at -0.5, below the character, instead of YHeight above
			// it.
			if (control.trans.position.z > StateControl.CameraSpot.position.z + ZTriggerOff) {
				Bar.localPosition = Vector3.up * -0.5f;
			} else {
				Bar.localPosition = Vector3.up * YHeight;
			}

			Bar.rotation = StateControl.CameraAngle;
			
			if (control.charaLegion == PlayerData.playerID) {
				StateControl.finger.SetHpBarSelected ();
			}
		}
	}
	
	public void HPChange()
	{
		if (Bar == null) {
			return;
		}

		SetBar (FrontBar, control.GAME_Hp * 1F / control.GAME_MaxHp);
		
		// Only one trailing coroutine runs; later hits just lower FrontBar, and the running loop
		// chases the new value.
		if (!isCutting) {
			StartCoroutine (DisRed ());
		}
	}

	/// <summary>
	/// After 0.1 s the red bar shrinks by 0.8 per second, e.g. from 1.0 to 0.5 in about 0.63 s. If
	/// HP rose, the loop is skipped and the final SetBar snaps CutBar up to FrontBar.
	/// </summary>
	private IEnumerator DisRed()
	{
		isCutting = true;
		yield return new WaitForSeconds (0.1f);

		while (CutBar.localScale.x > FrontBar.localScale.x) {
			SetBar (CutBar, Mathf.Max(0, CutBar.localScale.x - Time.deltaTime * DisRedSpeed));
			yield return new WaitForEndOfFrame ();
		}
		SetBar (CutBar, FrontBar.localScale.x);
		isCutting = false;
	}
	
	/// <summary>
	/// Scales the bar to percent and moves it by ZeroPos * (1 - percent); with ZeroPos -1.05 and
	/// percent 0.4, x becomes -0.63.
	/// </summary>
	public void SetBar(Transform Bar, float percent)
	{
		Bar.localScale = new Vector3 (percent, Bar.localScale.y, Bar.localScale.z);
		Bar.localPosition = new Vector3 (ZeroPos * (1f - percent), Bar.localPosition.y, Bar.localPosition.z);
	}
	
	/// <summary>
	/// Removes both this component and the spawned bar object.
	/// </summary>
	public void ActionWhenDead()
	{
		Destroy (this);
		if (Bar != null) {
			Destroy (Bar.gameObject);
		}
	}
	
	public void ActionWhenWin()
	{
		if (Bar != null) {
			Bar.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the front and trailing x scales, in that order; HPBarForTeamIcon reads them every
	/// frame.
	/// </summary>
	public float[] GetBar()
	{
		float[] s = new float[2];
		s [0] = FrontBar.localScale.x;
		s [1] = CutBar.localScale.x;
		return s;
	}

	public void SetLightMatHp(bool isOn)
	{
		WhiteBar.SetActive (isOn);
	}

	/// <summary>
	/// Multiplies the current scale, so repeated calls compound.
	/// </summary>
	public void SetBarSize(float x, float y, float z)
	{
		Bar.localScale = new Vector3 (Bar.localScale.x * x, Bar.localScale.y * y, Bar.localScale.z * z);
	}
}
