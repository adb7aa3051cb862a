/*
 * Moves a target transform to a random point on the XZ plane around this object, outside
 * excludeRadius and inside the main camera's view. The target comes from the inspector or from
 * another step's cached object. The chosen point stays in value after placement.
 */
using System.Collections;
using UnityEngine;

public class StepRandomPlaceObject : Step
{
    public Step stepTo_placeObject;
    public Transform placeObject;
    public float randomRadius = 0.0f;
    public float excludeRadius = 0.0f;
    [HideInInspector]
    public Vector3 value = Vector3.zero;

    void OnDrawGizmosSelected()
    {
        //draw RandomRadius Circle
        Gizmos.color = Color.blue;
        // Angles run from -1 to 32/10.15×2−1 ≈ 5.305 radians. That span of about 6.305 just
        // exceeds 2π, so the 32 segments close the circle in the XZ plane.
        for(int i=0; i<32; ++i)
        {
            float radian1 = (float)i/10.15f*2.0f-1.0f;
            float radian2 = (float)(i+1)/10.15f*2.0f-1.0f;
            Vector3 pos1 = new Vector3(transform.position.x+Mathf.Sin(radian1)*randomRadius, transform.position.y, transform.position.z+Mathf.Cos(radian1)*randomRadius);
            Vector3 pos2 = new Vector3(transform.position.x+Mathf.Sin(radian2)*randomRadius, transform.position.y, transform.position.z+Mathf.Cos(radian2)*randomRadius);
            Gizmos.DrawLine(pos1, pos2);
        }
        //draw excudeRadius Circle
        Gizmos.color = Color.cyan;
        for(int i=0; i<32; ++i)
        {
            float radian1 = (float)i/10.15f*2.0f-1.0f;
            float radian2 = (float)(i+1)/10.15f*2.0f-1.0f;
            Vector3 pos1 = new Vector3(transform.position.x+Mathf.Sin(radian1)*excludeRadius, transform.position.y, transform.position.z+Mathf.Cos(radian1)*excludeRadius);
            Vector3 pos2 = new Vector3(transform.position.x+Mathf.Sin(radian2)*excludeRadius, transform.position.y, transform.position.z+Mathf.Cos(radian2)*excludeRadius);
            Gizmos.DrawLine(pos1, pos2);
        }
    }

    public override void SolveCacheObject()
    {
        if(stepTo_placeObject && stepTo_placeObject.cacheObject)
            placeObject = stepTo_placeObject.cacheObject.transform;
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        Place();
    }

    public void Place()
    {
        // insideUnitCircle scaled by randomRadius gives a uniform point in a disk. Its y becomes
        // z, so the offset lies flat on the ground plane.
        Vector2 randomVector2 = Random.insideUnitCircle * randomRadius;
        Vector3 randomVector3 = new Vector3(randomVector2.x, 0.0f, randomVector2.y);
        value = transform.position + randomVector3;
        Vector3 viewport = Camera.main.WorldToViewportPoint(value);
        int attempts = 0;
        // Because of short-circuiting, attempts grows only while a point is rejected, which allows
        // at most 1000 redraws. After that the last point is used even if it fails. If
        // excludeRadius is at least randomRadius, every draw is rejected and all 1000 redraws run.
        while((Vector3.Distance(value, transform.position)<excludeRadius ||
              viewport.x>1.0f || viewport.x<0.0f ||
              viewport.y>1.0f || viewport.y<0.0f) &&
              attempts++ < 1000
              )
        {
            randomVector2 = Random.insideUnitCircle * randomRadius;
            randomVector3 = new Vector3(randomVector2.x, 0.0f, randomVector2.y);
            value = transform.position + randomVector3;
            viewport = Camera.main.WorldToViewportPoint(value);
        }

        if(placeObject)
            placeObject.position = value;
    }
}
