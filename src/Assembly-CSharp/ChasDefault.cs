/*
 * Inspector-assigned references to a character's parts: its model, selection markers, shadow,
 * rigidbody, HP bar, colliders, sound controller and the finger hit colliders.
 */
using UnityEngine;

public class ChasDefault : MonoBehaviour {

	public Transform targetModel;
	public Transform trans ;
	public Transform selectGreen ;
	public Transform selectRed ;
	public Transform shadow ;
	public Rigidbody charaRigid ;
	public HPBar hpBar;

	public ChaColliderAutoOffset BSPCollider;// player collider
	public CapsuleCollider BSPColliderCapsule;

	public CapsuleCollider charaCollider;

	public ChaSoundController soundController;
	
	public BoxCollider fingerCollider;// for Hit//Splash
	public Transform fingerColliderTrans;// for Hit//Splash
	
	public Transform SpherefingerColliderTrans;// for Hit//Splash
}
