/*
 * Serves prefabs from an inspector-filled array through static index lookups, using the component
 * Awake finds on the object named BadGuyModelList; Destroy removes that object and nulls the
 * reference, so lookups fail before Awake or after Destroy.
 */
using UnityEngine;

public class BadGuyModelList : MonoBehaviour
{
    private static BadGuyModelList control;
    public GameObject[] ModelList = new GameObject[33];
    
    void Awake()
    {
		control = GameObject.Find("BadGuyModelList").GetComponent<BadGuyModelList>();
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
            control = null;
		}
    }
}
