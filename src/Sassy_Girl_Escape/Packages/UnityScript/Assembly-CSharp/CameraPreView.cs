/*
 * Works only in the editor: Start removes the component in play mode. In edit mode, Update pins
 * the object to y = 0, builds a child orthographic camera rendering into a texture once, and then
 * re-aims it every frame from CameraDefault's distance and angle. GetCameraView hands out that
 * texture.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraPreView : MonoBehaviour
{
    public RenderTexture cameraView;
    public Camera cameraPreView;
    public bool init = false;
    
	// Use this for initialization
	void Start ()
    {
        if (Application.isPlaying)
        {
            Destroy(this);
        }

	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

        if (init)
        {
            UpdateCamera();
        }
        else
        {
            getCamera();
        }

    }

    public Texture GetCameraView()
    {
        return cameraView as Texture;
    }

    public void getCamera()
    {
        if (init)
            return;
        // DestroyOnAwake makes this helper camera object remove itself when its Awake runs.
        GameObject obj = new GameObject("CameraPreView");
        obj.transform.parent = transform;
        obj.AddComponent<DestroyOnAwake>();
        cameraPreView = obj.AddComponent<Camera>();
        cameraView = new RenderTexture(256, 198, 24);
        cameraPreView.targetTexture = cameraView;
        cameraPreView.isOrthoGraphic = true;
        cameraPreView.farClipPlane = 30f;
        UpdateCamera();
        init = true;
    }

    public void UpdateCamera()
    {
        cameraPreView.orthographicSize = CameraDefault.GetDistance();
        cameraPreView.transform.rotation = Quaternion.Euler(CameraDefault.GetAngle());
        // Places the camera 10 units back along its viewing direction, so it looks at this object.
        cameraPreView.transform.position = transform.position + cameraPreView.transform.rotation * Vector3.forward * -10;

    }
}
