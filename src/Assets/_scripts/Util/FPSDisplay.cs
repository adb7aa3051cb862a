/*
 * An FPS counter shows the average of Time.timeScale/Time.deltaTime over each updateInterval, in
 * red below 10, yellow below 30 and green otherwise. It follows the static displayFPS flag, which
 * GMCommand toggles.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {
	public SpriteTextWithShadow fpsText;
	public float updateInterval = 0.1f;
	float accum;
	int frames;
	float timeleft;
	public static bool displayFPS = false;

	bool booLastDisPlayFPS;

	// Use this for initialization
	void Start () {
		if(!displayFPS){
			fpsText.Hide(true);
			enabled = false;
			return ;	
		}
		timeleft = updateInterval;
		booLastDisPlayFPS = displayFPS;
		
		fpsText.Hide(!displayFPS);
	}
	
	// Update is called once per frame
	void Update () {
		// Shows or hides the text only when the flag changes, not every frame.
		if(booLastDisPlayFPS != displayFPS){
			fpsText.Hide(!displayFPS);
			booLastDisPlayFPS = displayFPS;
		}	
		
		if(displayFPS){
			timeleft -= Time.deltaTime;
			accum += Time.timeScale / Time.deltaTime;
			++frames;
		
			if( timeleft <= 0.0 ) {
				// Example: six frames of 1/60 s at timeScale 1 each add 60, so 360/6 gives 60.00
				// FPS, shown in green.
				float fps = accum / frames;
		
				fpsText.SetText(string.Format("{0:F2} FPS", fps));
				if (fps < 10){
					fpsText.SetTextColor(Color.red);	
				}else if(fps < 30){
					fpsText.SetTextColor(Color.yellow);
				}else{
					fpsText.SetTextColor(Color.green);
				}
		
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
		}
	}
}
