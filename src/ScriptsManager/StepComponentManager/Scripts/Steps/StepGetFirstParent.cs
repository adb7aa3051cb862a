/*
 * Finds the topmost ancestor of this step's object and stores it in cacheObject; an object with no
 * parent yields null, not itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step get first parent.
/// </summary>
public class StepGetFirstParent : Step 
{
	public override void SolveCacheObject()
	{
		
	}
	
	public override IEnumerator DoOther() 
	{				
		yield return new WaitForSeconds(0);		
		GetFirstParent();
	}
	
	public void GetFirstParent()
	{
		Transform tx = transform.parent;
		if (tx != null)
		{
			while(tx.parent != null)
			{
				tx = tx.parent;
			}	
		}
		cacheObject = tx != null ? tx.gameObject : null;
	}	
}
