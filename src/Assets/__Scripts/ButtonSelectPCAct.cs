/*
 * On release, passes this button's PCNum to GUISkill.SetHealFrame.
 */
using UnityEngine;

public class ButtonSelectPCAct : MonoBehaviour
{
    public int PCNum;
    public void OnButtonRelease()
    {
        GUISkill.SetHealFrame(PCNum);
    }
}
