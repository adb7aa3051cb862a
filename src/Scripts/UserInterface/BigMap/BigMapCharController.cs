/*
 * Keeps a menu character model on a MapMover's position and turns it to face each new path node
 * the mover heads for. The mover raises its target-change event, ChangeRoateEvent works out a turn
 * about the character's up axis, and Update eases the rotation toward it while copying the mover's
 * position each frame. SetCharacter must run before the mover first raises the event, because the
 * handler plays Walk without a null check.
 */
using UnityEngine;

public class BigMapCharController : MonoBehaviour {
	public MapMover mapMover;
	public Transform shadowTrans;
	private MenuCharController menuCharacter;
	private Transform moverTrans;
	private Transform characterTrans;
	private Quaternion originRotate, targetRotate;
	private float rotatePercent;
	private bool booStartRotate;

	void Awake() {
		characterTrans = transform;
		// mapMover must be assigned before Awake, because its transform is read here.
		moverTrans = mapMover.transform;
	}

	// Use this for initialization
	void Start () {
		// Happy plays only if SetCharacter ran before Start.
		if (menuCharacter != null) {
			menuCharacter.Play(MenuCharController.MenuCharAni.Happy);
		}
		mapMover.changeTargetNodeEvent = ChangeRoateEvent;
	}
	
	// Update is called once per frame
	void Update () {
		characterTrans.position = moverTrans.position;
		if (booStartRotate) {
			// At 2.9 per second, a full turn takes about 0.34 s.
			rotatePercent += Time.deltaTime * 2.9f;
			if (rotatePercent >= 1) {
				characterTrans.localRotation = targetRotate;
			} else {
				characterTrans.localRotation = Quaternion.Lerp(originRotate, targetRotate, rotatePercent);
			}
		}
	}

	public void SetCharacter(MenuCharController _menuCharacter) {
		menuCharacter = _menuCharacter;
		Transform menuCharTrans = menuCharacter.transform;
		Vector3 tmpScale = new Vector3(70f,70f,70f);
		menuCharTrans.localScale = tmpScale;
		menuCharTrans.localPosition = new Vector3(0f,0.1f,0f);
		menuCharTrans.localRotation = Quaternion.Euler(0f,180f,0f);
		shadowTrans.localScale = tmpScale;
	}

	void ChangeRoateEvent(MapPathNode targetNode) {
		// A node within 0.1 squared distance (about 0.32 units) of the character triggers no turn.
		if (Vector3.SqrMagnitude(targetNode.Position - characterTrans.position) < 0.1f) {
			return;
		}
		originRotate = characterTrans.localRotation;
		Vector3 characterPos = characterTrans.position;
		Vector3 targetPos = targetNode.transform.position;
		Vector3 rotateVec = targetPos - characterPos;
		float rotateAngle = AngleAroundAxis(rotateVec, characterTrans.forward, characterTrans.up);
		// Turns the signed angle into a 0–360 turn. A target to the right gives -90, which becomes
		// 90. A target to the left gives 90, which becomes 270, the same facing as -90.
		if (rotateAngle < 0) {
			rotateAngle *= -1;
		} else {
			rotateAngle = 360 - rotateAngle;
		}
		// Multiplying from the left applies the turn about the current up axis on top of the
		// existing rotation.
		targetRotate = Quaternion.AngleAxis(rotateAngle, characterTrans.up) * originRotate;
		menuCharacter.Play(MenuCharController.MenuCharAni.Walk);
		rotatePercent = 0f;
		booStartRotate = true;
	}
	
	public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis) {
		// Project A and B onto the plane orthogonal target axis
		dirA = dirA - Vector3.Project(dirA, axis);
		dirB = dirB - Vector3.Project(dirB, axis);
		
		// Find (positive) angle between A and B
		float angle = Vector3.Angle(dirA, dirB);
		
		// Return angle multiplied by sign of dot product between target axis and cross product of A and B
		return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
	}
}
