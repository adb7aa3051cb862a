/*
 * Optionally applies a texture offset to this renderer's material on Awake.
 */
using UnityEngine;

public class EditMaterialOnAwake : MonoBehaviour {
	
	public bool isOffset = false;
	public Vector2 Offset = new Vector2(0,0);
	
	
	void Awake () {
		if (isOffset) {
			renderer.material.mainTextureOffset = Offset;
		}
	}
}
