/*
 * Turns raw ButtonPress, ButtonHold and ButtonRelease messages into OnButtonPress, OnButtonHold
 * and OnButtonRelease on the same object. The static ButtonNow records the pressed object, so a
 * release fires only on that object.
 */
using UnityEngine;

public class ButtonTriggerMainMenu : MonoBehaviour
{
	public static GameObject ButtonNow=null;
    private bool isPressPic;
    private bool isHold;
    
    void Update()
    {
        // Holds must keep arriving every frame. After a press, the first Update consumes isHold,
        // and the next Update without a hold clears ButtonNow, so a later release is ignored.
        if (isHold)
        {
            isHold = false;
            if (isPressPic == false)
            {
                isPressPic = true;
            }
        }
        else
        {
            if (isPressPic)
            {
                ButtonTriggerMainMenu.ButtonNow = null;
                isPressPic = false;
            }
        }
    }
    public void ButtonPress()
    {
        ButtonTriggerMainMenu.ButtonNow = gameObject;
        isHold = true;
        isPressPic = true;
        SendMessage("OnButtonPress", SendMessageOptions.DontRequireReceiver);
    }

    public void ButtonHold()
    {
        isHold = true;
        SendMessage("OnButtonHold", SendMessageOptions.DontRequireReceiver);
    }

    public void ButtonRelease()
    {
        if (ButtonTriggerMainMenu.ButtonNow != gameObject)
        {
            return;
        }

        ButtonTriggerMainMenu.ButtonNow = null;
        isHold = false;
        isPressPic = false;
        SendMessage("OnButtonRelease", SendMessageOptions.DontRequireReceiver);
    }
}
