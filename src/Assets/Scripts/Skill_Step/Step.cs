/*
 * Base component for one step of a skill. Play starts the Do coroutine. Do tells the skill's
 * receiver that the step started, fills linked objects through SolveCacheObject, runs the
 * subclass's DoOther, tells the receiver that the step ended, and then reports to its StepManager.
 * Subclasses override SolveCacheObject and DoOther. A step's cacheObject hands an object on to any
 * step that references it.
 */
using UnityEngine;
using System.Collections;

public class Step : MonoBehaviour {

	[HideInInspector]
	public StepManager stepManager;
	
	private GameObject _cacheObject=null;
	
	/// <summary>
	/// The default "00" equals emptyStepID, so a step keeps quiet toward the receiver until it is
	/// given a real ID.
	/// </summary>
	public string stepID="00";
	public static string emptyStepID="00";
	
	public GameObject cacheObject{
		
		get{
			
			return this._cacheObject;
		}
		
		set{
			
			this._cacheObject=value;
		}
	}
	
	
	/// <summary>
	/// True only for a two-character ID other than "00". For example, "03" passes, while "00" and
	/// "003" fail.
	/// </summary>
	public static bool IsCommandStepID (string id)
	{
		return (id!=emptyStepID&&id!=string.Empty&&id.Length==2);
	}
	
	public virtual void SolveCacheObject() {}
	
	public virtual IEnumerator Do() {
		
		SkillReceiver receiver=stepManager.skillManager.receiver;
		bool isReceiverUsed=stepManager.skillManager.isReceiverUsed;
		
		if (IsCommandStepID(stepID)==true&&isReceiverUsed==true) {
			// The manager's type picks which receiver hook fires. A type outside these four cases
			// sends nothing.
			switch ((StepManager.SRType)stepManager.type) {
			case StepManager.SRType.Go:
				receiver.GoReceiverStart(stepID);
				break;
				
			case StepManager.SRType.Shot:
				receiver.ShotReceiverStart(stepID);
				break;
				
			case StepManager.SRType.Hit:
				receiver.HitReceiverStart(stepID);
				break;
				
			case StepManager.SRType.End:
				receiver.EndReceiverStart(stepID);
				break;
			}
			
		}
		
		// This runs before DoOther, so the subclass sees the current cacheObject of the steps it
		// points at.
		this.SolveCacheObject();
		yield return StartCoroutine (DoOther());
		
		// End hooks fire only after DoOther finishes. If Stop halts the coroutine first, neither
		// the end hook nor DetectIfAllDone runs.
		if (IsCommandStepID(stepID)==true&&isReceiverUsed==true) {
			switch ((StepManager.SRType)stepManager.type) {
			case StepManager.SRType.Go:
				receiver.GoReceiverEnd(stepID);
				break;
				
			case StepManager.SRType.Shot:
				receiver.ShotReceiverEnd(stepID);
				break;
				
			case StepManager.SRType.Hit:
				receiver.HitReceiverEnd(stepID);
				break;
				
			case StepManager.SRType.End:
				receiver.EndReceiverEnd(stepID);
				break;
			}
			
		}
		
		stepManager.DetectIfAllDone();
	}
	
	public virtual IEnumerator DoOther() {
		yield return new WaitForSeconds(0);
	}
	
	public void Play() {
		StartCoroutine ("Do");
	}
	
	public void Stop() {
		StopAllCoroutines();
	}
	
	/// <summary>
	/// The base version only stops the coroutines. Subclasses add their own resets after calling
	/// it.
	/// </summary>
	public virtual void ResetValue() {
		
		Stop ();
	}
	
}
