using UnityEngine;

// Map path node (child of a MapPath)
public class MapPathNode : MonoBehaviour {
	// Linked nodes
	public MapPathNode[] nearbyNodes = null;
	
	private int index = -1;
	
	// Index of this node in MapPath.mapPathNodes (row and column of its path tables)
	public int Index {
		get {
			if(index < 0) {
				FindIndex();
			}
			return index;
		}
	}
	
	public Vector3 Position { get { return transform.position; } }
	
	private void FindIndex() {
		Transform parentTrans = transform.parent;
		MapPath mapPath = null;
		while(parentTrans != null && mapPath == null) {
			mapPath = parentTrans.GetComponent<MapPath>();
			parentTrans = parentTrans.parent;
		}
		if(mapPath == null) {
			Debug.LogWarning("MapPath not found for " + name);
			return;
		}
		
		MapPathNode[] nodes = mapPath.mapPathNodes;
		if(nodes == null) {
			nodes = mapPath.GetComponentsInChildren<MapPathNode>();
		}
		index = System.Array.IndexOf(nodes, this);
	}
}
