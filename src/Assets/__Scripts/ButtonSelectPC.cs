/*
 * On release, passes this button's PCNum to StateControl.finger.SelectTar.
 */
using UnityEngine;

public class ButtonSelectPC : MonoBehaviour 
{
	public int PCNum;
    public void OnButtonRelease()
    {
        StateControl.finger.SelectTar(PCNum);
    }
}
