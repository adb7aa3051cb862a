/*
 * Applies damage by having a dealer object handle a hit on a target's CharaControl through
 * SendMessage("OnColliderHitTarget"). Dealer and target come from inspector fields, the setters,
 * or the cacheObject of linked steps.
 */
using UnityEngine;
using System.Collections;

public class StepApplyDamage : Step {
	
	public Step stepTo_dealer;
	public Step stepTo_target;
	public GameObject dealer;//直接指定偶尔用
	public GameObject target;
	
	/// <summary>
	/// A linked step always wins, even when its cacheObject is null, which clears the field.
	/// </summary>
	public override void SolveCacheObject ()
	{
		if(stepTo_dealer)
		{
			dealer=stepTo_dealer.cacheObject;
		}
		
		if(stepTo_target)
		{
			target=stepTo_target.cacheObject;
		}
	}
	
	public override IEnumerator DoOther ()
	{
		yield return new WaitForSeconds(0);
		
		ApplyDamage();
	}
	
	public void ApplyDamage()
	{
		// This re-resolves first, so values from SetDealer or SetTarget are overwritten whenever
		// linked steps are set.
		SolveCacheObject();
		
		if(dealer!=null&&target!=null)
		{
			CharaControl tCharaControl=target.GetComponent<CharaControl>();
			// A target without a CharaControl is skipped silently.
			if(tCharaControl!=null)
			{
				dealer.SendMessage("OnColliderHitTarget",tCharaControl,SendMessageOptions.DontRequireReceiver);
			}
			
		}
		
	}
	
	/// <summary>
	/// Uses the current dealer without re-resolving linked steps.
	/// </summary>
	public void ApplyDamageTo(GameObject go)
	{
		CharaControl tCharaControl=go.GetComponent<CharaControl>();
		if(tCharaControl!=null)
		{
			dealer.SendMessage("OnColliderHitTarget",tCharaControl,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void SetDealer(GameObject go)
	{
		dealer=go;
	}
	
	public void SetTarget(GameObject go)
	{
		target=go;
	}
	
}
