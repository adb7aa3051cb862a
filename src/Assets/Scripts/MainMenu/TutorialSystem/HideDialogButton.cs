/*
 * Button that is hidden by moving it 1000 units up and shown by placing it at local (0,0,1). It
 * starts hidden, and a release hides it again before calling hideDialogEvent if one is set.
 */
using UnityEngine;

public class HideDialogButton : MonoBehaviour
{
	public delegate void HideDialogEvent();
	public HideDialogEvent hideDialogEvent;
	public Transform myTrans;
	private bool booIsHidden;

    public bool IsHidden { get { return booIsHidden; } }
	
	void Awake()
	{
		myTrans = transform;
		Hide(true);
	}
	
	public void Hide(bool hideState)
	{
		booIsHidden = hideState;
		if(hideState)
			myTrans.localPosition = Vector3.up*1000;
		else
			myTrans.localPosition = Vector3.forward;
	}
	
	
	public void OnButtonRelease()
	{
		Hide(true);
		if(hideDialogEvent != null)
			hideDialogEvent();
	}
}
