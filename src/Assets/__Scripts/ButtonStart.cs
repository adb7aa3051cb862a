/*
 * On release, starts the area after its dialog and hides this button.
 */
using UnityEngine;

public class ButtonStart : MonoBehaviour 
{

    public void OnButtonRelease()
    {
        StateControl.AreaStartAfterDialog();
        this.gameObject.SetActive(false);
    }
}
