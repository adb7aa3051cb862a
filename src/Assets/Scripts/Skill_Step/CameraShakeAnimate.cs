/*
 * Shakes the main camera for 0.5 seconds around its local position, using a random offset whose
 * radius shrinks linearly from 0.2 to 0. It then restores the position and removes only this
 * component. For example, at 0.25 s the radius is 0.1.
 */
using UnityEngine;
using System.Collections;

//加上就震动主摄影机, 震完复位并移除自己
public class CameraShakeAnimate : MonoBehaviour {
	
	private const float shakeTime=0.5f;
	private const float amount=0.2f;
	
	private Transform cameraTrans;
	private Vector3 originPosition;
	private float timeNow=0;
	
	void Start () 
	{
		if(Camera.main==null)
		{
			Destroy(this);
			return;
		}
		
		this.cameraTrans=Camera.main.transform;
		this.originPosition=this.cameraTrans.localPosition;
	}
	
	void Update () 
	{
		if(this.cameraTrans==null)
		{
			return;
		}
		
		timeNow+=Time.deltaTime;
		
		if(timeNow>=shakeTime)
		{
			this.cameraTrans.localPosition=this.originPosition;
			Destroy(this);
			return;
		}
		
		//越到后面震得越小
		this.cameraTrans.localPosition=this.originPosition+Random.insideUnitSphere*amount*(1-timeNow/shakeTime);
	}
}
