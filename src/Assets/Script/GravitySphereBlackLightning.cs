/*
 * Each frame redraws a 10-point line from pointA to this object, spacing the points evenly with
 * random jitter up to rndDistance and pinning both ends exactly.
 */
using UnityEngine;

public class GravitySphereBlackLightning : MonoBehaviour 
{
	public LineRenderer lineRenderer;
	public Transform pointA;
	public Transform pointB;
	public float rndDistance = 0.5f;

	private const int count = 10;	

	// Use this for initialization
	void Start () 
	{
		lineRenderer.SetVertexCount(count);

		if (!pointA)
		{
			pointA = transform; 
		}
		// pointB is always this object.
		pointB = transform;
	}

    public void SetLightningPos(GameObject go)
    {
        pointA = go.transform;
    }
    public void SetLightningPos(Transform go)
    {
        pointA = go;
    }

    // Update is called once per frame
    void Update()
    {
		for (int i = 0; i < count; i ++)
		{
			// i/9 spans 0 to 1 across the 10 indices.
			lineRenderer.SetPosition(i, (Vector3.Lerp(pointA.position, pointB.position, i/9.0f) + Random.insideUnitSphere * rndDistance));
		}
		lineRenderer.SetPosition (0, pointA.position);
		lineRenderer.SetPosition (9, pointB.position);
	}
}
