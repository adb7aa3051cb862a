/*
 * Select-all toggle. Release calls StateControl.finger.SelectAll with -1 when a character is
 * selected and with 0 otherwise, and swaps the button texture between All and None.
 */
using UnityEngine;

public class ButtonSelectAll : MonoBehaviour
{
    public Texture All;
    public Texture None;
    public static ButtonSelectAll Icon;
    /// <summary>
    /// Static, so with several instances the material cached by the last Start is the one changed.
    /// </summary>
    private static Material selfMaterial=null;

    public void OnButtonRelease()
    {
        if (StateControl.finger.isCharaSelected())
        {
            StateControl.finger.SelectAll(-1);
            if (All != null)
            {
                selfMaterial.mainTexture = All;                
            }
        }
        else
        {
            StateControl.finger.SelectAll(0);
            if (None != null)
            {   
                selfMaterial.mainTexture = None;
            }
        }
    }
    void Start()
    {
        Icon = this;
        selfMaterial = Icon.renderer.material;    
    }
    
    public static void SetButtonsIcon()
    {
        // Does nothing until Start has cached the icon and the material. Shows All when nothing is
        // selected and None otherwise.
        if(Icon==null || selfMaterial==null)
            return;
        if (!StateControl.finger.isCharaSelected())
        {
            if (Icon.All != null)
            {
                selfMaterial.mainTexture = Icon.All;
            }
        }
        else
        {
            if (Icon.None != null)
            {
                selfMaterial.mainTexture = Icon.None;
            }
        }
    }
}
