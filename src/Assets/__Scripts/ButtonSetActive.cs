/*
 * On release, flips Target between active and inactive based on activeInHierarchy.
 */
using UnityEngine;

public class ButtonSetActive : MonoBehaviour
{
    public GameObject Target;

    public void OnButtonRelease()
    {
        Target.SetActive(!Target.activeInHierarchy);
    }
}
