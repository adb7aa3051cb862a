/*
 * Turns this object's local Z rotation at rotateSpeed degrees per second, wrapped to under 360.
 * Update runs only while the renderer reports itself visible.
 */
using UnityEngine;

public class RotateGear : MonoBehaviour {

	Transform gear;
	
	public float rotateSpeed = 10f;
	Vector3 curEuler;
	
	
	void Awake()
	{
		gear = GetComponent<Transform>();
	}
	
	void Start () {
		curEuler = gear.localRotation.eulerAngles;
	}
	
	void Update () 
	{
		curEuler.z += rotateSpeed * Time.deltaTime;
		curEuler.z = curEuler.z % 360f;
		gear.localRotation = Quaternion.Euler(curEuler);
		
	}
	
	void OnBecameVisible()
	{
		enabled = true;
	}
	
	void OnBecameInvisible()
	{
		enabled = false;
	}
}
