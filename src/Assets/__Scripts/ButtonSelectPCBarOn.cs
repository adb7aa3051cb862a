/*
 * Drag handle for the character-select bar. Press records the start height, hold moves the bar by
 * the drag, and release pops the bar up or down based on the drag plus a flick estimate.
 */
using UnityEngine;

public class ButtonSelectPCBarOn : MonoBehaviour
{
    private float y;
    private float lasty;
    private bool holdTri = false;
    private bool ishold = false;
    private float DragDistance = 1.25f;

    void Update()
    {
        // ishold is reset every frame, so a press with no hold reported before the next Update is
        // forced into a release.
        if (!ishold && holdTri)
        {
            SendMessage("ButtonRelease");
            holdTri = false;
        }
        ishold = false;
    }

    public void OnButtonPress()
    {
        holdTri = true;
        ishold = true;
        lasty = y = GetY(InputController.position);
    }

    public void OnButtonHold()
    {
        ishold = true;
        float yoff = GetY(InputController.position) - y;
        if (yoff > DragDistance)
        {
            SendMessage("ButtonRelease");
        }
        else
        {
            GUISelectPC.SetYOff(yoff);
        }
        lasty = GetY(InputController.position);
    }

    public void OnButtonRelease()
    {
		holdTri = false;
        ishold = false;
        // Extrapolates the last movement sevenfold. With start 0 and last 0.5, a current height of
        // 0.6 gives 1.2 and pops down, while 0.62 gives 1.34 and pops up.
        if (((GetY(InputController.position) - lasty) * 7) + lasty - y > DragDistance)
        {
            GUISelectPC.PopUp();
        }
        else
        {
            GUISelectPC.PopDown();
        }
    }

    public float GetY(Vector3 pos)
    {
        return GUICamera.getGuiCamera().ScreenToWorldPoint(pos).y;
    }
}
