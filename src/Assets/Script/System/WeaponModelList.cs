/*
 * Serves prefabs from an inspector-filled array by index through static methods, using the
 * component Awake finds on the object named WeaponModelList. Destroy removes that object and
 * clears the public control reference, after which lookups fail until another Awake sets it.
 */
using UnityEngine;

public class WeaponModelList : MonoBehaviour
{
    public const string GameObjectName = "WeaponModelList";
    public static WeaponModelList control;
     public GameObject[] ModelList = new GameObject[33];
    
    void Awake()
    {
		control = GameObject.Find(GameObjectName).GetComponent<WeaponModelList>();
    }
    
    public static GameObject GetModel(int ID)
    {
        return control.ModelList[ID];
    }
    
    public static Transform GetTransform(int ID)
    {
        return control.ModelList[ID].transform;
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
