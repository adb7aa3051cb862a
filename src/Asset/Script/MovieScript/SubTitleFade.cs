/*
 * Image effect that copies each rendered camera frame to the output through the given material
 * with Graphics.Blit. Awake requests a depth texture and disables the component where image
 * effects are unsupported.
 */
using UnityEngine;
// delay subtitle 
[AddComponentMenu("Image Effects/SubTitleFade")]
public class SubTitleFade : MonoBehaviour {
	public Material material;
	
	private void Awake() {
		camera.depthTextureMode = DepthTextureMode.Depth;
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
	}
	// The method will run after all rendering is complete
    private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		if(destination != null) {
			destination.DiscardContents();
		}
        
		Graphics.Blit (source, destination, material);
		
		if(source != null) {
			source.DiscardContents();
		}
		if(destination != null) {
			destination.DiscardContents();
		}
    }
}
