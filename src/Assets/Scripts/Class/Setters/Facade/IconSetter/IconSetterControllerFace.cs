/*
 * Re-runs the layout of each child IconSetterFace whose enableSet flag is true by calling its
 * StartSetting.
 */
using UnityEngine;

public class IconSetterControllerFace : MonoBehaviour
{
    public void ResetAllIcon()
    {
        IconSetterFace[] iconSetters = GetComponentsInChildren<IconSetterFace>();
        for (int i = 0; i < iconSetters.Length; i++)
        {
            if (iconSetters[i].enableSet)
                iconSetters[i].StartSetting();
        }
    }
}
