/*
 * Button with two looks, frame 0 for up and frame 1 for down, that invokes myEvent on press.
 * StopInput and EnableInput set the matching look along with the base input state.
 */
using UnityEngine;

public class EventTwoStateButton : SuperIconButton
{
	public delegate void MyEvent();
	
	public MyEvent myEvent;
    public AudioClip sound;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        sound = null;
        myEvent = null;
    }

    public override void StopInput()
    {
		base.StopInput();
        superIconSprite.PlayAnim(0, 0, 1);
    }

    public override void EnableInput()
    {
		base.EnableInput();
        superIconSprite.PlayAnim(0, 0, 0);
    }

    /// <summary>
    /// The callback runs on PRESS, not on release, and the sound plays only when a callback is set.
    /// </summary>
    public override void ProcessInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            superIconSprite.PlayAnim(0, 0, 1);
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            superIconSprite.PlayAnim(0, 0, 0);
        }
        
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            if (myEvent != null)
            {
                myEvent();
                if (sound != null)
                {
                    MenuSoundManager.instance.PlayCustomSound(sound);
                }
            }
        }
    }
}
