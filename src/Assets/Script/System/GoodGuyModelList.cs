/*
 * Serves prefabs from an inspector-filled array through static index lookups, using the component
 * that Awake finds on the object named by GameObjectName; calls made before that Awake, or with an
 * index outside the array, fail.
 */
using UnityEngine;

public class GoodGuyModelList : MonoBehaviour
{
    public const string GameObjectName = "GoodGuyModelList";
    private static GoodGuyModelList control;
    public GameObject[] ModelList = new GameObject[33];
    
    void Awake()
    {
		control = GameObject.Find(GameObjectName).GetComponent<GoodGuyModelList>();
    }

    public static GameObject GetModel(int ID)
    {
        return control.ModelList[ID];
    }
    
    public static Animation GetAnimation(int ID)
    {
		return control.ModelList[ID].animation;
    }
    
    public static void Destroy()
    {
        if (control != null)
        {
            Destroy(control.gameObject);
        }
    }
}
