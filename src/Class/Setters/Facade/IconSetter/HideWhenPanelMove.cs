/*
 * Every frame, moves this object to outPos while any of panelManagers has a panel transitioning,
 * and back to the localPosition it had at Awake otherwise.
 */
using UnityEngine;

public class HideWhenPanelMove : MonoBehaviour {

    public UIPanelManager[] panelManagers;
    public Vector3 outPos;
    private Vector3 oriPos;
    private Transform myTrans;

	// Use this for initialization
	void Awake () {
        myTrans = GetComponent<Transform>();
        oriPos = myTrans.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        // Resetting first and overriding on any transition means any other change to localPosition
        // is overwritten every frame.
        myTrans.localPosition = oriPos;
        for (int i = 0; i < panelManagers.Length; i++)
        {
            if (panelManagers[i].TransitioningPanelCount > 0)
            {
                myTrans.localPosition = outPos;
                break;
            }
        }
	}
}
