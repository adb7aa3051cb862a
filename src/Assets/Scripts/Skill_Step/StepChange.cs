/*
 * Moves its SkillManager to a phase and marks its StepManager done. It counts changes that land on
 * the target phase, and at selfChangeLimit-1 it jumps to the next phase instead.
 */
using UnityEngine;
using System.Collections;

public class StepChange : Step {
	
	public SkillManager skillManager;
	public StepChange.StepMType stepManagerType=StepChange.StepMType.End;//调整到那个阶段
	
	public int selfChangeLimit=5;
	private int selfChangeCounter=0;
	
	public override void SolveCacheObject ()
	{
		
	}
	
	public override IEnumerator DoOther ()
	{
		yield return new WaitForSeconds(0);
		
		this.Change();
	}
	
	public void Change()
	{
		
		// With a limit of 5, calls at counter 0 to 3 go to the target. The fifth call, at counter
		// 4, goes to target+1 and resets the counter.
		if(this.selfChangeCounter<this.selfChangeLimit-1)
		{
			skillManager.Change((int)this.stepManagerType);
			if(skillManager.currentType==(int)this.stepManagerType)
			{
				this.selfChangeCounter++;
			}
			
		}
		else
		{
			
			skillManager.Change((int)this.stepManagerType+1);
			this.selfChangeCounter=0;
			
		}
		
		// Falls back to a StepManager on the parent when none is assigned.
		if(!stepManager)
		{
			if(transform.parent!=null)
			{
				stepManager=transform.parent.GetComponent<StepManager>();
			}
			
		}
		
		if(stepManager)
		{
			stepManager.Done();
		}
	}
	
	public enum StepMType
	{
		Go,
		
		Shot,
		
		Hit,
		
		End
	}

	public override void ResetValue ()
	{
		base.ResetValue ();
		this.selfChangeCounter=0;
	}
}
