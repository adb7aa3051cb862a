/*
 * Builds menu character previews. Build creates an empty MenuCharController object with
 * parentTrans's position and rotation and parents it there. It then instantiates the model prefab
 * looked up by ID and hands it to the controller. When no model is found, it logs a warning and
 * returns the controller without a model. CheckBigModel is a linear search of bigModelID.
 */
using UnityEngine;

public class CharacterBuilder : MonoBehaviour
{
	public int[] bigModelID;

	public bool CheckBigModel(int modelID)
	{
		bool result = false;
		for (int i = 0; i < bigModelID.Length; i++)
		{
			if (modelID == bigModelID[i])
			{
				result = true;
				break;
			}
		}
		return result;
	}

	public MenuCharController Build(int prefabID, Transform parentTrans)
	{
		GameObject gameObject = new GameObject("MenuCharController", typeof(MenuCharController));
		MenuCharController component = gameObject.GetComponent<MenuCharController>();
		Transform transform = component.transform;
		transform.position = parentTrans.position;
		transform.rotation = parentTrans.rotation;
		transform.parent = parentTrans;
		Transform transform2 = GoodGuyModelListStr.GetTransform(prefabID);
		if (transform2 != null)
		{
			Transform transform3 = Object.Instantiate(transform2, transform.position, transform.rotation) as Transform;
			transform3.parent = transform;
			component.Initailize(transform3);
			transform2 = null;
		}
		else
		{
			Debug.LogWarning("get null from model list. prefabID : " + prefabID);
		}
		return component;
	}
}
