/*
 * After wait seconds, sets the material of every listed renderer to the shader named shaderName
 * and its main texture to tex, once.
 */
using UnityEngine;
using System.Collections;

public class ChangeShader : MonoBehaviour
{
    public float wait;
    public Texture tex;
    public Renderer[] rens;

    public string shaderName = "Particles/Alpha Blended";

    void Start()
    {
        StartCoroutine("ChangeCo");
    }

    IEnumerator ChangeCo()
    {
        yield return new WaitForSeconds(wait);
        for (int i = 0; i < rens.Length; i++)
        {
            rens[i].material.shader = Shader.Find(shaderName);
            rens[i].material.mainTexture = tex;
        }
    }
}
