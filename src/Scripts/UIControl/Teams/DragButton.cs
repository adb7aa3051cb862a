/*
 * Wraps a UIButton together with a DragSprite used as the drag icon; the sprite is taken from the
 * children when not assigned. BeginDrag sets the button to ACTIVE and starts the icon with the
 * given sprite, animation and frame. The overload taking oldTarget also hands the pointer from
 * another control to this button through UIManager.Retarget. EndDrag cancels the button's drag and
 * resets the icon.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class DragButton : MonoBehaviour
{
	public DragSprite dragSprite;

	private UIButton uiButton;

	private MeshRenderer buttonRender;

	public bool IsDragging
	{
		get
		{
			return dragSprite.IsDragging;
		}
	}

	public UIButton Button
	{
		get
		{
			return uiButton;
		}
	}

	public MeshRenderer ButtonRenderer
	{
		get
		{
			return buttonRender;
		}
	}

	private void OnDestroy()
	{
		uiButton.data = null;
	}

	private void Awake()
	{
		if (dragSprite == null)
		{
			dragSprite = GetComponentInChildren<DragSprite>();
			if (dragSprite == null)
			{
				Debug.LogWarning("dragSprite == null");
			}
		}
		uiButton = GetComponent<UIButton>();
		buttonRender = uiButton.transform.GetComponent<MeshRenderer>();
	}

	public void BeginDrag(IUIObject oldTarget, int spriteID, int animIndex, int frameID)
	{
		BeginDrag(spriteID, animIndex, frameID);
		UIManager.instance.Retarget(oldTarget, uiButton);
	}

	public void BeginDrag(int spriteID, int animIndex, int frameID)
	{
		uiButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		dragSprite.BeginDrag(spriteID, animIndex, frameID);
	}

	public void EndDrag()
	{
		uiButton.CancelDrag();
		dragSprite.EndDrag();
	}
}
