/*
 * Fades a black overlay in and out by stepping the alpha of the renderer material's _TintColor
 * over FadeTime seconds. Action caches the material, turns the renderer on and starts the fade-in.
 * FadeOutBlack needs that cached material, so Action must have run first; it ends by hiding the
 * renderer and deactivating the object.
 */
using UnityEngine;
using System.Collections;

public class GUIBlackScreen : GUIDefault {
	public static float FadeTime = 0.5f;
	
	private Material mainM;
	
	void OnDestroy(){
		mainM = null;
	}
	
	public override void Action(CharaControl data){
		mainM = renderer.material;
		mainM.color = new Color(0,0,0,0);
		renderer.enabled = true;
		StartCoroutine(FadeInBlack());
	}

	public IEnumerator FadeInBlack(){
		float alpha = 0;
		while(alpha < 1){
			mainM.SetColor("_TintColor", new Color(0,0,0,alpha));
			// With FadeTime 0.5 and 60 frames per second, alpha rises by about 0.033 per frame, so
			// the fade lasts about 30 frames. The assignment after the loop clamps any overshoot
			// to exactly 1.
			alpha += Time.deltaTime/FadeTime;
			yield return new WaitForEndOfFrame();
		}
		alpha = 1;
		mainM.SetColor("_TintColor", new Color(0,0,0,alpha));
	}

	public IEnumerator FadeOutBlack(){
		float alpha = 1;
		while(alpha > 0){
			mainM.SetColor("_TintColor", new Color(0,0,0,alpha));
			alpha -= Time.deltaTime/FadeTime;
			yield return new WaitForEndOfFrame();
		}
		alpha = 0;
		mainM.SetColor("_TintColor", new Color(0,0,0,alpha));
		renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);
		alpha = 1;
		mainM.SetColor("_TintColor", new Color(0,0,0,alpha));
		gameObject.SetActive(false);
	}

	public override void SetGUISize(){}
}
