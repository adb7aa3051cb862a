/*
 * Precomputes shortest routes between the child path nodes with Floyd-Warshall, so callers can
 * walk a route one node at a time. Awake gathers the nodes and fills two tables: shortPathTable
 * holds the shortest known distance from i to j, and pathMatrix holds the first node to visit on
 * that route.
 */
using UnityEngine;

// Map path data
public class MapPath : MonoBehaviour {
	// MapPathNode linked data table
	public int[,] pathMatrix = null;
	// Node to node shortest path table
	public int[,] shortPathTable = null;
	
	// Node data
	public MapPathNode[] mapPathNodes = null;
	
	// Nodes number
	private int nodesNum = 0;
	private void Awake() {
		mapPathNodes = GetComponentsInChildren<MapPathNode>();
		
		BuildShortestPath();
	}
	// Edit mode
	public void AddNode() {
		GameObject newNode = new GameObject("Point_0", new System.Type[] {typeof(MapPathNode)});
		newNode.transform.position = transform.position;
		newNode.transform.parent = transform;
	}
	// Edit mode
	public void LinkAllNearbyNode() {
		// Edit-time helper that links every node to all the others, so each node gets an array of
		// length n-1.
		mapPathNodes = GetComponentsInChildren<MapPathNode>();
		for(int i = 0 ; i < mapPathNodes.Length ; i++) {
			mapPathNodes[i].nearbyNodes = new MapPathNode[mapPathNodes.Length-1];
			int linkIndex = 0;
			for(int j = 0 ; j < mapPathNodes.Length ; j++) {
				if(i!=j) {
					mapPathNodes[i].nearbyNodes[linkIndex] = mapPathNodes[j];
					++linkIndex;
				}
			}
		}
	}
	// Get next MapPathNode
	public MapPathNode GetNextNode(MapPathNode curNode, MapPathNode finalNode) {
		// Node Index values are used for the table rows, table columns and mapPathNodes, so each
		// Index must equal the node's position in mapPathNodes.
		int indexOfNextNode = pathMatrix[curNode.Index, finalNode.Index];
		return mapPathNodes[indexOfNextNode];
	}
	// Build shortest path
	private void BuildShortestPath() {
		int nodesNum = mapPathNodes.Length;
		if(nodesNum == 0) {
			Debug.Log("nodesNum == 0");
			return;
		}
		int[,] tempPathMatrix = new int[nodesNum, nodesNum];
		
		MapPathNode node = null;
		for(int i = 0 ; i < nodesNum ; i++) {
			node = mapPathNodes[i];
			for(int j = 0 ; j < nodesNum ; j++) {
				// Unlinked pairs start at a large distance, so any real chain of links replaces
				// it. Links are one-way, from a node to its own nearbyNodes, and distances are
				// truncated to int.
				if(i == j) {
					tempPathMatrix[i,j] = 0;
				}
				else{
					tempPathMatrix[i,j] = 65535;
				}
			}
			
			if(node.nearbyNodes == null) {
				continue;
			}
			
			for(int j = 0 ; j < node.nearbyNodes.Length ; j++) {
				 tempPathMatrix[i, node.nearbyNodes[j].Index] = (int)Vector3.Distance(node.transform.position, (node.nearbyNodes[j] as MapPathNode).transform.position);
			}
		}
		
		// copy matrix data
		pathMatrix = new int[nodesNum, nodesNum];
		shortPathTable = new int[nodesNum, nodesNum];
		for(int i = 0 ; i < nodesNum ; i++) {
			for(int j = 0 ; j < nodesNum ; j++) {
				shortPathTable[i,j] = tempPathMatrix[i,j];
				// for every node initial shortPath is the node
				pathMatrix[i,j] = j;
			}
		}
		
		// calculate shorter-path by nearby node distance
		for(int k = 0 ; k < nodesNum ; k++) {
			for(int i = 0 ; i < nodesNum ; i++) {
				for(int j = 0 ; j < nodesNum ; j++) {
					if(shortPathTable[i,j] > shortPathTable[i,k] + shortPathTable[k,j]) {
						shortPathTable[i,j] = shortPathTable[i,k] + shortPathTable[k,j];
						// Example: with links A-B 3 and B-C 4, going through k=B makes A to C cost
						// 7. Its first step becomes B, which is A's first step toward B.
						pathMatrix[i,j] = pathMatrix[i,k];
					}
				}
			}
		}
	}
}
