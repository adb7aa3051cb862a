/*
 * Moves its own transform along a MapPath, node by node, until it reaches finalNode. Enabling the
 * component starts a trip. It picks the nearest node as the first target, and Update then turns
 * toward each target over rotateTimeSpan while moving at moveSpeed. On reaching a node it snaps
 * onto it and asks mapPath for the next one. changeTargetNodeEvent fires for each new target, and
 * endMoveEvent fires on arrival, after which the component disables itself.
 */
using UnityEngine;

public class MapMover : MonoBehaviour {
	public delegate void EndMoveDelegate();
	public EndMoveDelegate endMoveEvent;
	public delegate void ChangeTargetNodeDelegate(MapPathNode targetNode);
	public ChangeTargetNodeDelegate changeTargetNodeEvent;
	public float moveSpeed = 100f;
	public float rotateTimeSpan = 0.5f;	
	private Vector3 targetDir = Vector3.zero;
	private Quaternion targetRotate;
	private Quaternion originRotate;	
	public float rotatePercent;
	public  MapPath mapPath;
	public MapPathNode finalNode;
	public MapPathNode targetNode;
	private float targetDistance;
	private float curMoveDistance;
	[HideInInspector]
	public Transform myTrans;

	void OnDestroy() {
		endMoveEvent = null;
		changeTargetNodeEvent = null;
	}

	void Awake() {
		myTrans = transform;
		// Starts disabled, so no trip begins until something enables it.
		enabled = false;
	}
	
	void OnEnable() {
		FindNearbyTargetNode();
		ResetTargetNode();
	}
	
	// Update is called once per frame
	void Update () {
		if (rotatePercent < 1.0f) {
			rotatePercent += Time.deltaTime / rotateTimeSpan;
			myTrans.rotation = Quaternion.Lerp(originRotate, targetRotate, rotatePercent);
			if (rotatePercent >= 1.0f) {
				myTrans.rotation = targetRotate;
			}
		}

		// Example: 250 units at moveSpeed 100 take 2.5 s. The last step may overshoot by up to one
		// frame's move, which the snap below removes.
		if (curMoveDistance < targetDistance) {
			float tmpMov = moveSpeed * Time.deltaTime;
			myTrans.position += tmpMov * targetDir;
			curMoveDistance += tmpMov;
		} else {
			myTrans.position = targetNode.Position;
			// Nodes are matched by Index, not by reference.
			if (targetNode.Index != finalNode.Index) {
				targetNode = mapPath.GetNextNode(targetNode, finalNode);
				ResetTargetNode();
			} else {
				if (endMoveEvent != null) {
					endMoveEvent();
				}
				enabled = false;
			}
		}
	}
	
	void ResetTargetNode() {
		// A value of 1 means no turn is pending. It drops to 0 only when the new heading differs.
		rotatePercent = 1f;
		originRotate = myTrans.rotation;
		curMoveDistance = 0;
		targetDir = targetNode.Position - myTrans.position;
		targetDistance = targetDir.magnitude;
		// A zero distance skips normalizing and LookRotation, which both need a non-zero vector.
		// Update then snaps onto the node on the next frame.
		if (targetDistance > 0) {
			targetDir /= targetDistance;
			targetRotate = Quaternion.LookRotation(targetDir);
			if (targetRotate != originRotate) {
				rotatePercent = 0f;
			}
		}

		if (changeTargetNodeEvent != null) {
			changeTargetNodeEvent(targetNode);
		}
	}

	void FindNearbyTargetNode() {
		float minDistance = float.MaxValue;
		// targetDistance is only scratch here, and ResetTargetNode recomputes it. Squared distance
		// is enough to find the minimum. Ties keep the earlier node, and an empty node array
		// leaves targetNode unchanged.
		targetDistance = 0;
		for (int i = 0; i < mapPath.mapPathNodes.Length; i++) {
			targetDistance = Vector3.SqrMagnitude(myTrans.position - mapPath.mapPathNodes[i].Position);
			if (targetDistance < minDistance) {
				minDistance = targetDistance;
				targetNode = mapPath.mapPathNodes[i];
			}
		} 
	}

}
