/*
 * Moves this object from its start position to a target while the component is enabled. The
 * movement eases by the cube of the elapsed fraction, and the character turns toward the target
 * when the move starts.
 */
using UnityEngine;

// Small map mover controller
public class SmallMapMover : MonoBehaviour {
	// Character Transform
	public Transform characterTrans = null;
    // current transform
    [HideInInspector]
    public Transform curTrans = null;
    [HideInInspector]
    public MenuCharController menuCharacter = null;
	
	private Vector3 originalPos;
	private Vector3 targetScale;
	private Vector3 targetPos;
	
	private float floMovePercent = 0f;
	// time span
	private float timeSpan = 1.5f;
	private bool booReachJumpHeight = false;
	
	public bool IsEndMove { get { return floMovePercent >= 1f; } }
	
	private void Awake() {
        curTrans = transform;
		originalPos = curTrans.position;
		enabled = false;
	}
	
	/// <summary>
	/// SetTarget and SetMenuCharacter must run before enabling. Without a character, the move
	/// counts as finished at once. Each enable adds 0.1 or 0.2 seconds to timeSpan.
	/// </summary>
	private void OnEnable() {
		if(characterTrans == null)
		{
			floMovePercent = 1f;
			enabled = false;
			return;
		}
		
		
		menuCharacter.Play(MenuCharController.MenuCharAni.Walk);
		timeSpan+=Random.Range(1,3)/10f;
		
		characterTrans.localRotation = Quaternion.LookRotation(targetPos - originalPos);
	}
	
	private void Update() {
		// Example: at half the time span, the object has covered 0.5³ = 0.125 of the way.
		floMovePercent+= Time.deltaTime / timeSpan;
		
		// set curTrans move to target position
		curTrans.position = Vector3.Lerp(originalPos, targetPos, floMovePercent * floMovePercent * floMovePercent);

		// Stop moving
		if(floMovePercent >= 1f) {
			enabled = false;
		}
	}

	// set target 
    public void SetTarget(Transform target) {
        targetPos = target.position;
    }
	public void SetMenuCharacter(MenuCharController _menuCharacter) {
		menuCharacter = _menuCharacter;
		characterTrans = menuCharacter.transform;
	}
}
