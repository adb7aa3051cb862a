/*
 * Turns off the object's ConstantForce component wait seconds after Start.
 */
using System.Collections;
using UnityEngine;

public class DisableConstantForce : MonoBehaviour 
{
	public float wait = 0.5f;
	
	void Start()
	{
		StartCoroutine(DisableCF());	
	}

	IEnumerator DisableCF()
	{
		yield return new WaitForSeconds(wait);
		constantForce.enabled = false;
	}
}
