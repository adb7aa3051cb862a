/*
 * Scrolls this renderer's main texture sideways each frame, showing one of uvAnimationTileX tiles
 * at a time and wrapping around past the last.
 */
using UnityEngine;

public class ScrollAnimation : MonoBehaviour
{
    public int uvAnimationTileX = 2;
    public float framesPerSecond = 0.5f;
    private void Start()
    {
    }

    private void Update()
    {
        // Converts the stored offset back into tile units. For example, with 2 tiles an offset of
        // 0.25 becomes 0.5; deltaTime*framesPerSecond is added, then the result wraps to stay
        // below 2.
        float offset = this.renderer.material.mainTextureOffset.x * uvAnimationTileX;
        offset += Time.deltaTime * framesPerSecond;
        offset %= uvAnimationTileX;

        Vector2 size = new Vector2(1f / uvAnimationTileX, 1f);
        Vector2 v = new Vector2(offset * size.x, 0f);

        this.renderer.material.SetTextureOffset("_MainTex", v);
        this.renderer.material.SetTextureScale("_MainTex", size);
    }
}
