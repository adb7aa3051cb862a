/*
 * Starts an ambient colour animation by creating a DarkerAmbientAnimate object and passing it
 * seconds, speed and two colours. With darker set, the colours are darkerAmbientColor and white;
 * otherwise both are white.
 */
using UnityEngine;
using System.Collections;

public class StepDarkerAmbient : Step {

	public float speed = 10.0f;
	public float seconds=5;

	public Color darkerAmbientColor=new Color(0.3f,0.3f,0.3f,1);
	private Color originAmbientColor;

	public bool darker=false;

	// Use this for initialization
	void Start () 
	{
		// The origin colour is fixed to white here, not read from the scene.
		this.originAmbientColor=Color.white;
	}	

	public override void SolveCacheObject ()
	{
	}

	public override IEnumerator DoOther ()
	{
		yield return new WaitForSeconds(0);

		// Each run creates a separate new object.
		GameObject darkerAmbientAnimateGO = new GameObject("DarkerAmbientAnimate");
		
		DarkerAmbientAnimate sdaa=darkerAmbientAnimateGO.AddComponent<DarkerAmbientAnimate>();
	
		sdaa.seconds=this.seconds;
		sdaa.speed=this.speed;

		if (this.darker) {
			sdaa.color=this.darkerAmbientColor;
			sdaa.oColor=this.originAmbientColor;
		} else {
			sdaa.color=this.originAmbientColor;
			sdaa.oColor=this.originAmbientColor;
		}
	}
}
