/*
 * Base for menu buttons that listen to a linked UIButton: Start registers InputHandle on it and
 * OnDestroy removes it. InputHandle ignores input while control is disabled, records a press, and
 * forwards the pointer to the overridable ProcessInput unless the static StopAllInput flag is set.
 * LateUpdate clears the pressed flag every frame, so IsPressed reports only presses seen earlier
 * in that frame. With hideButtonForever, LateUpdate also keeps the UIButton's renderer switched
 * off.
 */
using UnityEngine;

public class BaseButton : MonoBehaviour, IMenuButton
{
	/// <summary>
	/// Shared by all buttons; while true, InputHandle still records presses but no subclass
	/// receives ProcessInput.
	/// </summary>
	public static bool StopAllInput = false;

	public UIButton inputDetectButton;

	public bool hideButtonForever;

	protected MeshRenderer buttonRenderer;

	protected Transform myTrans;

	protected bool booIsPressed;

	protected bool booIsHiden;

	protected bool booEnableControl = true;

	public bool IsEnableControl
	{
		get
		{
			return booEnableControl;
		}
	}

	public bool IsHiden
	{
		get
		{
			return booIsHiden;
		}
	}

	public Transform Trans
	{
		get
		{
			return myTrans;
		}
	}

	protected virtual void OnDestroy()
	{
		if (inputDetectButton != null)
		{
			inputDetectButton.RemoveInputDelegate(InputHandle);
			inputDetectButton = null;
		}
	}

	protected virtual void Awake()
	{
		myTrans = base.transform;
		if (hideButtonForever && inputDetectButton != null)
		{
			buttonRenderer = inputDetectButton.GetComponent<MeshRenderer>();
		}
	}

	protected virtual void Start()
	{
		if (inputDetectButton == null)
		{
			Debug.LogWarning("inputDetectButton == null in " + base.gameObject.name);
		}
		else
		{
			inputDetectButton.AddInputDelegate(InputHandle);
		}
	}

	protected virtual void LateUpdate()
	{
		if (buttonRenderer != null && buttonRenderer.enabled)
		{
			buttonRenderer.enabled = false;
		}
		booIsPressed = false;
	}

	public virtual void ProcessInput(ref POINTER_INFO ptr)
	{
	}

	public virtual bool IsDragging()
	{
		return false;
	}

	public virtual bool IsHavingData()
	{
		return false;
	}

	public virtual void StopInput()
	{
		booEnableControl = false;
	}

	public virtual void EnableInput()
	{
		booEnableControl = true;
	}

	/// <summary>
	/// Hiding also disables control, and showing enables it again.
	/// </summary>
	public virtual void Hide(bool hideState)
	{
		booIsHiden = hideState;
		if (hideState)
		{
			StopInput();
		}
		else
		{
			EnableInput();
		}
	}

	public void InputHandle(ref POINTER_INFO ptr)
	{
		if (!booEnableControl)
		{
			booIsPressed = false;
		}
		else
		{
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
			{
				booIsPressed = true;
			}
			if (!StopAllInput)
			{
				ProcessInput(ref ptr);
			}
		}
	}

	public bool IsPressed()
	{
		return booIsPressed;
	}
}
