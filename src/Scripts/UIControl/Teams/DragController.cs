/*
 * Turns presses on a DragButton into drags. Subclasses call Initialize to attach carry data and
 * the CheckDrag listener, with dragging off. Once the pointer is at least minDragDistance from its
 * origin, SetDrag enables dragging, sets StopAllInput so ordinary buttons ignore input, and raises
 * startDragEvent once. LateUpdate ends the drag when the button returns to NORMAL, clears
 * StopAllInput and raises endDragEvent.
 */
using UnityEngine;

public class DragController : MonoBehaviour
{
	public delegate void StartDragEvent();

	public delegate void EndDragEvent();

	public StartDragEvent startDragEvent;

	public EndDragEvent endDragEvent;

	public DragButton dragButton;

	public bool booPressing;

	public float minDragDistance = 20f;

	protected Vector3 deltaDisVec = Vector3.zero;

	public bool booPermitDrag = true;

	public bool PermitDrag
	{
		get
		{
			return booPermitDrag;
		}
		set
		{
			booPermitDrag = value;
		}
	}

	private void OnDestroy()
	{
		startDragEvent = null;
		endDragEvent = null;
		BaseButton.StopAllInput = false;
		if (dragButton != null)
		{
			if (dragButton.Button != null)
			{
				dragButton.Button.Data = null;
			}
			dragButton = null;
		}
	}

	protected void Initialize(object carryData)
	{
		dragButton.Button.Data = carryData;
		dragButton.Button.AddInputDelegate(CheckDrag);
		dragButton.Button.IsDraggable = false;
	}

	public virtual void CheckDrag(ref POINTER_INFO ptr)
	{
		if (!BaseButton.StopAllInput && booPermitDrag && ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			deltaDisVec = ptr.devicePos - ptr.origPos;
			// Squared lengths avoid a square root. With the default of 20, a move of (12, 16) has
			// length 20 and starts the drag.
			if (!(deltaDisVec.sqrMagnitude < minDragDistance * minDragDistance))
			{
				SetDrag();
			}
		}
	}

	private void LateUpdate()
	{
		if (dragButton.Button.controlState == UIButton.CONTROL_STATE.NORMAL && dragButton.IsDragging)
		{
			dragButton.EndDrag();
			BaseButton.StopAllInput = false;
			if (endDragEvent != null)
			{
				endDragEvent();
			}
			ResetDragState();
		}
		dragButton.ButtonRenderer.enabled = false;
	}

	protected void SetDrag()
	{
		if (!dragButton.Button.IsDraggable)
		{
			dragButton.Button.IsDraggable = true;
			BaseButton.StopAllInput = true;
			if (startDragEvent != null)
			{
				startDragEvent();
			}
		}
	}

	public void ResetDragState()
	{
		dragButton.Button.IsDraggable = false;
	}
}
