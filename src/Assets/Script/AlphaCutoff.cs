/*
 * Each frame eases the _Cutoff float of each listed renderer's material toward value, with
 * delay[i] setting how fast renderer i closes the gap.
 */
using UnityEngine;

public class AlphaCutoff : MonoBehaviour
{
    public Renderer[] rens;
    public float[] delay;

    public float value = 0.5f;
    public bool step = true;

    void Update()
    {
        for (int i = 0; i < rens.Length; i++)
        {
            if (rens[i].material.HasProperty("_Cutoff"))
            {
                float cut = Mathf.Lerp(rens[i].material.GetFloat("_Cutoff"), value, Time.deltaTime * delay[i]);
                rens[i].material.SetFloat("_Cutoff", cut);
            }
        }
    }
}
