/*
 * Drag icon. BeginDrag plays the chosen frame, then moves and scales the icon by draggingOffset
 * and draggingSize, using the z position the icon had in Awake. EndDrag stops the animation and
 * resets the position to zero and the scale to one. LateUpdate keeps the icon's visibility in step
 * with the dragging flag every frame, so it shows only while dragging.
 */
using UnityEngine;

[RequireComponent(typeof(SuperIconSprite))]
public class DragSprite : MonoBehaviour
{
	public float draggingSize = 1f;

	public Vector3 draggingOffset = Vector3.one;

	private SuperIconSprite superIconSprite;

	private bool booDragging;

	private Transform iconTrans;

	public bool IsDragging
	{
		get
		{
			return booDragging;
		}
	}

	private void Awake()
	{
		superIconSprite = GetComponent<SuperIconSprite>();
		iconTrans = superIconSprite.transform;
		draggingOffset.z = iconTrans.localPosition.z;
	}

	private void Start()
	{
		superIconSprite.Hide(true);
	}

	public void BeginDrag(int spriteID, int animIndex, int id)
	{
		superIconSprite.PlayAnim(spriteID, animIndex, id);
		iconTrans.localPosition = draggingOffset;
		iconTrans.localScale = Vector3.one * draggingSize;
		booDragging = true;
	}

	public void EndDrag()
	{
		superIconSprite.StopAnim();
		iconTrans.localPosition = Vector3.zero;
		iconTrans.localScale = Vector3.one;
		booDragging = false;
		superIconSprite.Hide(true);
	}

	private void LateUpdate()
	{
		if (booDragging)
		{
			if (superIconSprite.IsHidden())
			{
				superIconSprite.Hide(false);
			}
		}
		else if (!superIconSprite.IsHidden())
		{
			superIconSprite.Hide(true);
		}
	}
}
