using UnityEngine;
using System.Collections;
// movie camera class 
public class MovieCamera : MonoBehaviour {
	// open game event 
	public FadeInEvent fadeInEvent = null;
	// close game event
	public FadeOutEvent fadeOutEvent = null;
	// gray color mask
	public GameObject fadeCube = null;
	// gray color mask shader
	public Shader fadeShader = null;
    // output filter camera
	public Camera frontMaskCam = null;
	private Camera myCamera = null;
	private Transform myTrans = null;
	private Material fadeMaterial = null;
	// gray color change time
	private float fadeTimeSpan = 2f;
	// get camera
	public Camera GetCamera { get { return myCamera; } }
	// Local Transform Position
	public Vector3 Position { 
		get {
			return myTrans.position;
		}
		set {
			myTrans.position = value;
		}
	}
	// camera view size
	public float ZoomSize { 
		get {
			return myCamera.orthographicSize;
		}
		set {
			frontMaskCam.orthographicSize = value;
			myCamera.orthographicSize = value;
		}
	}
	// On destroy
	private void OnDestroy() {
		StopAllCoroutines();
		
		if(fadeCube != null) {
			fadeCube.renderer.material = null;
		}
		
		fadeShader = null;
		
		if(fadeMaterial)
		{
			DestroyImmediate(fadeMaterial);
			fadeMaterial = null;
		}
		
		fadeInEvent = null;
		fadeOutEvent = null;
	}
	// Use this for initialization
	void Awake () {
		fadeMaterial = new Material(fadeShader);
		fadeMaterial.hideFlags = HideFlags.HideAndDontSave;
		
		fadeCube.renderer.material = fadeMaterial;
		
		myCamera = camera;
		myTrans = transform;

	}
	
	// fade in
    public IEnumerator FadeIn() {
        Color c = new Color(0, 0, 0, 1);
        fadeMaterial.SetColor("_Color", c);
        yield return 0;
        while (c.a > 0)
        {
            c.a -= Time.deltaTime / fadeTimeSpan;
            fadeMaterial.SetColor("_Color", c);
            yield return 0;
        }
		
        if(fadeInEvent != null)
        {
            fadeInEvent();
        }else {
			Debug.LogWarning("fadeInEvent == null");
		}

        fadeCube.SetActive(false);
    }
	
	// fade out
    public IEnumerator FadeOut() {
		fadeCube.SetActive(true);
        Color c = new Color(0, 0, 0, 0);
        fadeMaterial.SetColor("_Color", c);
        yield return 0;
        while (c.a < 1)
        {
            c.a += Time.deltaTime / fadeTimeSpan;
            fadeMaterial.SetColor("_Color", c);
            yield return 0;
        }
			
        if(fadeOutEvent != null)
        {
            fadeOutEvent();
        }
    }
	
	// Open game event
	public delegate void FadeInEvent();
	// close game event
	public delegate void FadeOutEvent();
}
