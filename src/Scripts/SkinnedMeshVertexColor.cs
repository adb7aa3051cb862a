/*
 * Paints every vertex of this object's skinned mesh with color, using a private copy of the mesh
 * made in Awake, and repaints in LateUpdate only when color has changed since the last paint.
 */
using UnityEngine;

// 蒙皮网格的顶点颜色: color 改了就涂到同物体 SkinnedMeshRenderer 网格的每个顶点
public class SkinnedMeshVertexColor : MonoBehaviour
{
    public Color color = Color.white;

    private Mesh mesh;
    private Color appliedColor;
    private bool isApplied;

    void Awake()
    {
        // 复制一份网格, 不影响共用同一网格的其他物体
        SkinnedMeshRenderer skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        if (skinnedMeshRenderer != null && skinnedMeshRenderer.sharedMesh != null)
        {
            mesh = Instantiate(skinnedMeshRenderer.sharedMesh) as Mesh;
            skinnedMeshRenderer.sharedMesh = mesh;
        }
    }

    void LateUpdate()
    {
        // isApplied forces the first paint even when color is clear, the value appliedColor starts
        // with.
        if (mesh == null || (isApplied && appliedColor == color))
            return;

        Color[] colors = new Color[mesh.vertices.Length];
        for (int i = 0; i < colors.Length; ++i)
            colors[i] = color;
        mesh.colors = colors;

        appliedColor = color;
        isApplied = true;
    }
}
