/*
 * Spawns copies of instantiateObject or of entries in instantiateObjects, always with identity
 * rotation. Only Start runs by itself: when atStart is set, it spawns instantiateObject sec
 * seconds later. The other methods take a target object, an index or a position.
 */
using System.Collections;
using UnityEngine;

public class InstantiateObject : MonoBehaviour
{
    public Transform instantiateObject;
    public Transform[] instantiateObjects;
    public Vector3 offset;
    public bool atStart = false;
    public float sec = 0f;

    void Start()
    {
        if (atStart)
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(sec);
        InstantiateNow();
    }

    void InstantiateNow()
    {
        // Spawns unparented at this object's position plus offset.
        Instantiate(instantiateObject, transform.position + offset, Quaternion.identity);
    }

    /// <summary>
    /// Skips null entries and parents each copy to obj.
    /// </summary>
    void InstantiateAllObjsInGameObject(GameObject obj)
    {
        for (int i = 0; i < instantiateObjects.Length; i++)
        {
            if (instantiateObjects[i])
            {
                GameObject newo = (GameObject)Instantiate(instantiateObjects[i].gameObject, obj.transform.position + offset, Quaternion.identity);
                newo.transform.parent = obj.transform;
            }
        }
    }

    void InstantiateInGameObject(GameObject obj)
    {
        Instantiate(instantiateObject, obj.transform.position + offset, Quaternion.identity);
    }

    /// <summary>
    /// i must be a valid index into instantiateObjects.
    /// </summary>
    void InstantiateObjsInParent(int i)
    {
        Transform newObj = Instantiate(instantiateObjects[i], transform.position + offset, Quaternion.identity) as Transform;
        newObj.parent = transform;
    }

    /// <summary>
    /// obj must be a Transform; neither this method nor InstantiateByVector3 applies offset.
    /// </summary>
    void InstantiateByObject(Object obj)
    {
        Transform other = obj as Transform;
        Instantiate(instantiateObject, other.position, Quaternion.identity);
    }

    void InstantiateByVector3(Vector3 v3)
    {
        Instantiate(instantiateObject, v3, Quaternion.identity);
    }

}
