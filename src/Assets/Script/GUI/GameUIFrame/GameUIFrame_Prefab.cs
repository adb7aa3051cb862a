/*
 * Loads and instantiates a Resources prefab when the current frame version's inherited flag is
 * set, and destroys that instance when this component is destroyed.
 */
using UnityEngine;

public class GameUIFrame_Prefab : GameUIFrame {

	public string prefabPath;
	private Transform prefabObject;

	void OnDestroy()
	{
		if(prefabObject != null)
		{
			GameObject.Destroy(prefabObject.gameObject);
			prefabObject = null;
		}
	}
	public override void ChangeFrameVertion(GameUIFrameVersion vertion)
	{
		if(vertion == GameUIFrameVersion.BiggerIphone5)
		{
			if(biggerIphone5)
			{
				CreatePrefabInstance(prefabPath);
			}
		}
		else if(vertion == GameUIFrameVersion.Iphone5)
		{
			if(iphone5)
			{
				CreatePrefabInstance(prefabPath);
			}
		}
		else if(vertion == GameUIFrameVersion.BetweenIpadAndIphone5)
		{
			if(betweenIpadAndIphone5)
			{
				CreatePrefabInstance(prefabPath);
			}
		}
		else
		{
			if(ipad)
			{
				CreatePrefabInstance(prefabPath);
			}
		}
	}
	
	void CreatePrefabInstance(string prefabPath)
	{
		// A null or empty path means no prefab, so nothing is loaded.
		if(prefabPath == null || prefabPath == string.Empty)
		{
			return;
		}
		Transform tranPrefab = Resources.Load(prefabPath, typeof(Transform)) as Transform;
		// Spawned at the prefab's own stored position and rotation with no parent; only the latest
		// instance is tracked for OnDestroy.
		prefabObject =  Instantiate(tranPrefab, tranPrefab.position, tranPrefab.rotation) as Transform;
	}
}
