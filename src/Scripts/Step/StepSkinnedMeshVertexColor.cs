/*
 * Fades a SkinnedMeshVertexColor's color from its current value to fadeTo over time. DoOther
 * starts the fade and Update advances it each frame.
 */
using UnityEngine;
using System.Collections;

public class StepSkinnedMeshVertexColor : Step
{
    public Step stepTo_skinnedMeshVertexColor;
    public SkinnedMeshVertexColor skinnedMeshVertexColor;
    public Color fadeTo = Color.white;
    public float speed = 1.0f;
    private Color fadeFrom;
    private bool isFading;
    private float prevTime;

    public override void SolveCacheObject()
    {
        if (stepTo_skinnedMeshVertexColor && stepTo_skinnedMeshVertexColor.cacheObject)
            skinnedMeshVertexColor = stepTo_skinnedMeshVertexColor.cacheObject.GetComponent<SkinnedMeshVertexColor>();
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        if (skinnedMeshVertexColor)
        {
            Fade();
        }
        else
        {
            Debug.Log("The variable skinnedMeshVertexColor of 'StepSkinnedMeshVertexColor' has not been assigned.", gameObject);
        }
    }

    public void Fade()
    {
        // Calls made during a fade are ignored, so the start color and start time stay fixed.
        if (isFading)
            return;
        fadeFrom = skinnedMeshVertexColor.color;
        prevTime = Time.time;
        isFading = true;
    }

    void Update()
    {
        if (!isFading)
            return;
        // Progress is elapsed seconds times speed, and Color.Lerp clamps it at 1. With speed 2,
        // fadeTo is reached after 0.5 s and the fade stops on the first frame past that. With
        // speed 0 the fade never finishes.
        float progress = Time.time - prevTime;
        progress *= speed;
        skinnedMeshVertexColor.color = Color.Lerp(fadeFrom, fadeTo, progress);
        if (progress > 1.0f)
            isFading = false;
    }
}
