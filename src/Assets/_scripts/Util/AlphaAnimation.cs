using UnityEngine;

public class AlphaAnimation : MonoBehaviour {	
	public Color color;
	public float FPS = 0.2f;
	float offset;
	
	// Use this for initialization
	void Start () {
		offset = Random.value / FPS;
	}
	
	// Update is called once per frame
	void Update () {
		
		float alpha = ((Time.time + offset) * FPS) % 1.0f;
		if(alpha < 0.5) {
			alpha *= 2;
		}
		else {
			alpha = (1 - alpha) * 2;
		}
		renderer.materials[1].SetColor("_TintColor",
			new Color(color.r, color.g, color.b, alpha * color.a));
	}
}
