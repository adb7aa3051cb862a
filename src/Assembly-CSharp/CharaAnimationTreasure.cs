/*
 * Animation handler for a treasure-like character. Its animation hooks are empty, so messages sent
 * to them do nothing. On death it spawns effects and plays the character animation.
 */
using UnityEngine;

public class CharaAnimationTreasure : MonoBehaviour {

	CharaControl control;
	public Transform emit;
	public ParticleEmitter emit2;
	
	public bool DetroyWhenDead = false;
	
	void Start () {
		control = GetComponent<CharaControl>();
	}
	
	public void SetAnimation(CharaControl con){}
	public void AnimationIdle(){}
	
	/// <summary>
	/// This relies on control, which Start assigns. It spawns a copy of emit at this position and
	/// fires emit2, when they are set.
	/// </summary>
	void ActionWhenDead(){
		if (emit != null) {
			Transform temp = Instantiate(emit) as Transform;
			temp.position = transform.position;
		}
		if (emit2 != null) {
			emit2.Emit();
		}
		control.charaAnimation.Play ();
		if (DetroyWhenDead) {
			// The 0.2 second delay lets the death animation begin before its object is removed.
			Destroy(control.charaAnimation.gameObject,0.2f);
		}
	}
	
	public void SetAttackAnimationSpeed(){
		//because treasure dose not have animation
		//nothing to do
	}
}
