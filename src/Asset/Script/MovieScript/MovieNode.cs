using UnityEngine;

// movie camera node
public class MovieNode : MonoBehaviour {
	// camera view
	public float zoomSize;
	public float zoomTime;
	public Vector3  position;
	// move time
	public float moveTime;
	// start dealy time
	public float startDelayTime;
	
	// is the end node
	public bool isEndNode = false;
}
