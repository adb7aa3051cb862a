/*
 * When run, yields once and then adds a CameraShakeAnimate component to this object.
 */
using UnityEngine;
using System.Collections;

public class StepCameraShake : Step {
	
	public override void SolveCacheObject ()
	{
		
	}
	
	public override IEnumerator DoOther ()
	{
		yield return new WaitForSeconds(0);
		
		gameObject.AddComponent<CameraShakeAnimate>();
		
	}
}
