/*
 * An empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using UnityEngine;

public class ButtonTransformGod : MonoBehaviour {

	
}
