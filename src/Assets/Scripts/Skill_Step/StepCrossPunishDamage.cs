/*
 * Deals damage in three short windows, one second apart. In each window, the hitters' colliders
 * are enabled and isStartingAdd is set while AddList collects colliders into damageList. Then the
 * colliders are disabled, dealer receives OnColliderHitTarget once per collected collider, and the
 * list is cleared. In Start, each hitter gets a reference to this step.
 */
using UnityEngine;
using System.Collections;

public class StepCrossPunishDamage : Step {
	
	public GameObject dealer;
	public CrossPunishDamageTriggerHitter[] hitter;
	
	public bool isStartingAdd=false;
	
	/// <summary>
	/// Holds Collider entries for the current window only. It is emptied after every damage pass.
	/// </summary>
	public ArrayList damageList=new ArrayList();
	
	// Use this for initialization
	void Start () 
	{
		for(int I=0;I<hitter.Length;I++)
		{
			this.hitter[I].stepCrossPunishDamage=this;
		}
		
		// Colliders stay off until a window opens, so nothing is collected outside one.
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
		// Two fixed updates give the physics system two steps to report overlaps before the window
		// closes.
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		this.isStartingAdd=false;
		this.EnabledHitterCollider(false);
		ApplyDamage();
		
		// One-second pause between windows. The sequence below repeats for a third and final
		// window.
		yield return new WaitForSeconds(1);
		this.isStartingAdd=true;
		this.EnabledHitterCollider(true);
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		this.isStartingAdd=false;
		this.EnabledHitterCollider(false);
		ApplyDamage();
		
		yield return new WaitForSeconds(1);
		this.isStartingAdd=true;
		this.EnabledHitterCollider(true);
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		this.isStartingAdd=false;
		this.EnabledHitterCollider(false);
		ApplyDamage();
		
	}
	
	void ApplyDamage()
	{
		for(int I=0;I<damageList.Count;I++)
		{
			Collider col=damageList[I] as Collider;
			
			CharaControl tCharaControl=col.GetComponent<CharaControl>();
			dealer.SendMessage("OnColliderHitTarget",tCharaControl,SendMessageOptions.DontRequireReceiver);
		}
		
		this.ClearList();
		
	}

	/// <summary>
	/// Reports whether a collection window is currently open.
	/// </summary>
	public virtual bool IsStartingAdd()
	{
		return this.isStartingAdd; 
	}
	
	/// <summary>
	/// Duplicates are ignored, so a collider that touches for several frames still counts once per
	/// window.
	/// </summary>
	public virtual void AddList(Collider obj)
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
