/*
 * Animates a chain of bone transforms into a jittered lightning path that runs from pointA toward
 * this object and grows over updateCount steps, after which the component disables itself. Start
 * detaches the bones so they move in world space, and for the same reason OnDestroy has to destroy
 * them.
 */
using UnityEngine;

public class EvilStrongholdLightning : MonoBehaviour 
{
	public Transform[] lightningBones = new Transform[1];
	public Transform pointA;
	public Transform pointB;
	public float rndDistance = 0.5f;
    public float updateTime = 0.5f;
    public int updateCount = 3;
	public float globalLerpSpeed = 2.0f;

    private float nextUpdateTime;
    private int currentUpdateCount = 0;
	private Vector3[] targetPos;

	void Start()
	{
        if (!pointA)
        {
            pointA = transform;
        }
        // pointB is always this object, whatever the field held before.
        pointB = transform;

		targetPos = new Vector3[lightningBones.Length];

        for (int i = 0; i < lightningBones.Length; i++)
        {
            lightningBones[i].parent = null;
            lightningBones[i].position = pointB.position;
        }
	}

	void OnDestroy()
	{
		for (int i = 0; i < lightningBones.Length; i++) 
		{
			if (lightningBones[i])
			{
				Destroy(lightningBones[i].gameObject);
			}
		}
	}

    public void SetLightningPos(GameObject go)
    {
        pointA = go.transform;
    }
    public void SetLightningPos(Transform go)
    {
        pointA = go;
    }

    void Update()
    {
        if (Time.time > nextUpdateTime)
        {
            nextUpdateTime = Time.time + updateTime;
			if (currentUpdateCount < updateCount)
			{
				currentUpdateCount ++;
			}
			// Grows with each step: with updateCount 3 and speed 2 it is 0.67, 1.33, then 2, and
			// Lerp clamps, so at 2 every bone from the middle on sits on pointB.
			float lerpRatio = currentUpdateCount * globalLerpSpeed / updateCount;
            for (int i = 0; i < lightningBones.Length; i++)
            {
                Vector3 posOffset = Random.insideUnitSphere * rndDistance;
                // The jitter is horizontal only.
                posOffset.y = 0;
				targetPos[i] = Vector3.Lerp(pointA.position, pointB.position, i*1.0f/(lightningBones.Length-1) * lerpRatio) + posOffset;
            }
			if (currentUpdateCount >= updateCount)
			{
                enabled = false;
			}
        }
		for (int i = 0; i < lightningBones.Length; i++) 
		{
			// Runs from 0 to 1 across each interval, so each frame moves the bones a growing share
			// of the way to their targets.
			float ratio = (Time.time - (nextUpdateTime - updateTime)) / updateTime;
			lightningBones[i].position = Vector3.Lerp(lightningBones[i].position, targetPos[i], ratio);
		}
    }
}
