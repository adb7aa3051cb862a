/*
 * Waits until something calls Catch. The caught object is stored as cacheObject for later steps
 * and can be forwarded to feedbackCatcher. After that, Do finishes.
 */
using UnityEngine;
using System.Collections;

public class StepCatcher : Step {
	
	public Step stepTo_feedbackCatcher;
	public GameObject feedbackCatcher;
	public string methodName;
	public bool sendCatchObject;
	
	private bool value=true;
	
	public override void SolveCacheObject ()
	{
		if(stepTo_feedbackCatcher)
		{
			feedbackCatcher=stepTo_feedbackCatcher.cacheObject;
		}
	}
	
	public override IEnumerator DoOther ()
	{
		// This reset means a Catch made before DoOther starts does not end the wait.
		value=true;
		while(value)
		{
			
			// The flag is checked once per frame end.
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void Catch(GameObject obj)
	{
		cacheObject=obj;
		if(methodName!=string.Empty && feedbackCatcher)
		{
			if(sendCatchObject)
			{
				feedbackCatcher.SendMessage(methodName,cacheObject,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				feedbackCatcher.SendMessage(methodName,null,SendMessageOptions.DontRequireReceiver);
			}
		}
		value=false;
	}
}
