/*
 * Single-window variant of StepCrossPunishDamage. It opens the hitter colliders for 0.4 seconds
 * while isStartingAdd is true. After that it sends one hit from dealer per collected collider and
 * clears the list.
 */
using UnityEngine;
using System.Collections;

public class StepCrossChopDamage : StepCrossPunishDamage {

	// Use this for initialization
	void Start () 
	{
		// Gives each hitter a reference to this step and starts with its colliders disabled.
		for(int I=0;I<hitter.Length;I++)
		{
			this.hitter[I].stepCrossPunishDamage=this;
		}
		
		this.EnabledHitterCollider(false);
	}
	
	void EnabledHitterCollider(bool b)
	{
		for(int I=0;I<hitter.Length;I++)
		{
			this.hitter[I].collider.enabled=b;
		}
	}
	
	public override IEnumerator DoOther ()
	{
		yield return new WaitForSeconds(0);
		
		this.isStartingAdd=true;
		this.EnabledHitterCollider(true);
		
		// The window is time-based here, not counted in physics steps.
		yield return new WaitForSeconds(0.4f);
		
		this.isStartingAdd=false;
		this.EnabledHitterCollider(false);
		ApplyDamage();
		
	}
	
	void ApplyDamage()
	{
		for(int I=0;I<damageList.Count;I++)
		{
			// The ArrayList holds Objects, so each entry is cast back to Collider.
			Collider col=damageList[I] as Collider;
			
			CharaControl tCharaControl=col.GetComponent<CharaControl>();
			dealer.SendMessage("OnColliderHitTarget",tCharaControl,SendMessageOptions.DontRequireReceiver);
		}
		
		this.ClearList();
		
	}

	/// <summary>
	/// Duplicates are ignored, so each collider is hit at most once per window.
	/// </summary>
	public override void AddList(Collider obj)
	{
		if(damageList.Contains(obj))
		{
			return;
		}
		
		damageList.Add(obj);
	}
	
	void ClearList()
	{
		damageList.Clear();
	}
}
