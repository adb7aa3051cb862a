/*
 * Collects the SkinnedMeshRenderers and MeshRenderers on this object in Awake, falling back to the
 * children's renderers when this object has none of a kind. Hide sets all collected renderers'
 * enabled flag to its argument, so Hide(true) turns them on and Hide(false) turns them off.
 */
using UnityEngine;

public class HideMesh : MonoBehaviour
{

    private SkinnedMeshRenderer[] skinMeshRenderers;
    private MeshRenderer[] meshRenderers;

    void Awake()
    {
        skinMeshRenderers = this.GetComponents<SkinnedMeshRenderer>();
        if (skinMeshRenderers == null || skinMeshRenderers.Length == 0)
        {
            // This object has none of its own here, so only renderers on children are found.
            skinMeshRenderers = this.GetComponentsInChildren<SkinnedMeshRenderer>();
        }

        meshRenderers = this.GetComponents<MeshRenderer>();
        if (meshRenderers == null || meshRenderers.Length == 0)
        {
            meshRenderers = this.GetComponentsInChildren<MeshRenderer>();
        }
    }

    /// <summary>
    /// Only renderers present at Awake are affected; renderers added later are not collected.
    /// </summary>
    public void Hide(bool enableHide)
    {
        if (skinMeshRenderers != null)
        {
            for (int i = 0; i < skinMeshRenderers.Length; i++)
            {
                skinMeshRenderers[i].enabled = enableHide;
            }
        }
        if (meshRenderers != null)
        {
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                meshRenderers[i].enabled = enableHide;
            }
        }
    }
}
