/*
 * Shows a pressed texture while a button is held and the normal one otherwise, and relays press,
 * hold and release events to other scripts on the same object. Update clears the hold flag every
 * frame, so ButtonHold must be called each frame to keep the pressed look.
 */
using UnityEngine;

public class ButtonTrigger : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance; ButtonRelease acts only when it holds this object.
	/// </summary>
	public static GameObject ButtonNow=null;
    public Texture NormalPIC;
    public Texture PressPIC;
    private bool isPressPic;
    private bool isHold;

    void Update()
    {
        if (NormalPIC == null && PressPIC == null)
        {
            this.enabled = false;
            return;
        }
        // Without a ButtonHold call before the next frame, the texture reverts.
        if (isHold)
        {
            isHold = false;
            if (isPressPic == false)
            {
                isPressPic = true;
                if (PressPIC != null)
                {
                    renderer.material.SetTexture("_MainTex", PressPIC);
                }
            }
        }
        else
        {
            if (isPressPic)
            {
                ButtonTrigger.ButtonNow = null;
                isPressPic = false;
                if (NormalPIC != null)
                {
                    renderer.material.SetTexture("_MainTex", NormalPIC);
                }
            }
        }
    }
    public void ButtonPress()
    {
        ButtonTrigger.ButtonNow = gameObject;
        isHold = true;
        // Lets the next Update reapply the pressed texture.
        isPressPic = false;
        SendMessage("OnButtonPress", SendMessageOptions.DontRequireReceiver);
    }

    public void ButtonHold()
    {
        isHold = true;
        SendMessage("OnButtonHold", SendMessageOptions.DontRequireReceiver);
    }

    public void ButtonRelease()
    {
        if (ButtonTrigger.ButtonNow != gameObject)
        {
            return;
        }

        ButtonTrigger.ButtonNow = null;
        isHold = false;
        SendMessage("OnButtonRelease", SendMessageOptions.DontRequireReceiver);
    }

    void OnDestroy()
    {
        NormalPIC = null;
        PressPIC = null;
    }
}
