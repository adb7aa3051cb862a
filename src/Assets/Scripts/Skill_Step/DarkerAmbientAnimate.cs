/*
 * Fades the scene's ambient light from its starting value toward color for seconds. It then fades
 * from the last reached color to oColor and destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

//环境光渐变到 color, 保持 seconds 秒后渐变到 oColor, 然后销毁自己
public class DarkerAmbientAnimate : MonoBehaviour {
	
	public float seconds=5;
	public float speed=5;//渐变速度: 每秒走完的比例
	public Color color=new Color(0.3f,0.3f,0.3f,1);
	public Color oColor=Color.white;
	
	private Color startColor;
	private Color reachedColor;
	private float timeNow=0;
	
	void Start () 
	{
		this.startColor=RenderSettings.ambientLight;
	}
	
	void Update () 
	{
		timeNow+=Time.deltaTime;
		
		if(timeNow<seconds)
		{
			// Color.Lerp clamps t to 0..1, so with speed 5 the fade completes after 0.2 s and then
			// holds.
			this.reachedColor=Color.Lerp(this.startColor,this.color,timeNow*speed);
			RenderSettings.ambientLight=this.reachedColor;
		}
		else
		{
			float back=(timeNow-seconds)*speed;
			RenderSettings.ambientLight=Color.Lerp(this.reachedColor,this.oColor,back);
			if(back>=1)
			{
				Destroy(gameObject);
			}
		}
	}
}
