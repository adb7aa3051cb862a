/*
 * Moves and animates the pointing finger used by tutorial steps. SetDragFinger loops the finger
 * from a start to a goal position in Update. SetPointFinger parks it on one spot, plays its
 * animation and turns Update off. The ChangeTo methods choose rotation, scale, offset and layer
 * for the menu, game GUI or in-game view, and the posOffset they set is added to every target.
 */
using UnityEngine;

public class TutorialFinger : MonoBehaviour
{
    public PackedSprite tinyFinger;
    public float moveSpeed = 10;
    public float minMoveRange = 200;
    private Transform myTrans;
    private float floMovePrecent;
    private float floGoalDistance = 1;
    private bool booResetDrag = false;

    private Vector3 posOffset = Vector3.zero;
    private Vector3 startPos = Vector3.zero;
    private Vector3 goalPos = Vector3.zero;

    private Animation fingerAnimation;

    private int curFingerSetting = -1;   //0=menu, 1=tutorialGUI, 2=ingame

    void Awake()
    {
        myTrans = transform;
        fingerAnimation = tinyFinger.animation;
    }

    void Start()
    {
        tinyFinger.Hide(true);
        // Update runs only while a drag is active.
        enabled = false;
    }

    void Update()
    {
        // Progress grows by deltaTime * moveSpeed / floGoalDistance. With the defaults, a 100-unit
        // drag is raised to 200, so one pass takes 200 / 10 = 20 seconds. Past 1 it wraps to 0,
        // and Lerp clamps the overshoot to goalPos.
        if (floMovePrecent > 1)
        {
            floMovePrecent = 0;
        }
        else
        {
            floMovePrecent += Time.deltaTime / (floGoalDistance / moveSpeed);
        }

        myTrans.position = Vector3.Lerp(startPos, goalPos, floMovePrecent);
    }

    public void Hide(bool hideState)
    {
        tinyFinger.Hide(hideState);
        if (hideState)
        {
            // Showing does not re-enable Update; the Set methods decide that.
            enabled = false;
        }
    }

    public void SetDragFinger(Vector3 start, Vector3 goal)
    {
        Hide(false);
        booResetDrag = false;
        // Stored positions include posOffset, so the offset is removed before comparing. Repeating
        // the call each frame with the same points keeps the loop running instead of restarting
        // it.
        if (startPos - posOffset != start)
        {
            startPos = start + posOffset;
            booResetDrag = true;
        }

        if (goalPos - posOffset != goal)
        {
            goalPos = goal + posOffset;
            booResetDrag = true;
        }

        if (fingerAnimation.isPlaying)
        {
            fingerAnimation.Stop();
        }

        if (booResetDrag)
        {
            floMovePrecent = 0;
            myTrans.position = startPos;
            floGoalDistance = Vector3.Distance(start, goal);
            if (floGoalDistance < minMoveRange)
            {
                floGoalDistance = minMoveRange;
            }
        }

        if (!enabled)
        {
            enabled = true;
        }
    }

    public void SetPointFinger(Vector3 point)
    {
        Hide(false);
        // Replaying only on a real move stops per-frame calls from restarting the animation.
        // Update is turned off so drag motion cannot override the position.
        if (myTrans.position != point + posOffset)
        {
            myTrans.position = point + posOffset;
            fingerAnimation.Play();
        }
        if (enabled)
        {
            enabled = false;
        }
    }

    public void ChangeToMenuSetting(bool invert)
    {
        // Returns early when already in this setting, so a later call with a different invert
        // value changes nothing.
        if (curFingerSetting == 0) 
        {
            return;
        }
        if (invert)
        {
            myTrans.rotation = Quaternion.Euler(0, 0, 0);
            posOffset = Vector3.up * 50 + Vector3.forward * -1;
        }
        else
        {
            myTrans.rotation = Quaternion.Euler(0, 0, 180);
            posOffset = Vector3.up * -50 + Vector3.forward * -1;
        }
        myTrans.localScale = Vector3.one * 0.7f;
        tinyFinger.gameObject.layer = 9;
        curFingerSetting = 0;
    }

    public void ChangeToGameUISetting(bool invert)
    {
        if (curFingerSetting == 1)
        {
            return;
        }
        if (invert)
        {
            myTrans.rotation = Quaternion.Euler(0, 0, 0);
            posOffset = Vector3.up * 1.5f + Vector3.forward * -1;
        }
        else
        {
            myTrans.rotation = Quaternion.Euler(0, 0, 180);
            posOffset = Vector3.up * -1.5f + Vector3.forward * -1;
        }
        myTrans.localScale = Vector3.one * 0.02f;
        tinyFinger.gameObject.layer = 30;
        curFingerSetting = 1;
    }

    public void ChangeToGameSetting()
    {
        if (curFingerSetting == 2)
        {
            return;
        }
        myTrans.rotation = Quaternion.Euler(40, 0, 180);
        myTrans.localScale = Vector3.one * 0.01f;
        posOffset = Vector3.up * -0.1f;
        tinyFinger.gameObject.layer = 30;
        curFingerSetting = 2;
    }
}
