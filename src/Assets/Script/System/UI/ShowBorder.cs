/*
 * Moves the two border transforms to the left and right screen edges once, at Start. It uses the
 * first camera that renders this object's layer. Each border keeps its depth and its vertical
 * viewport position.
 */
using UnityEngine;

/// <summary>
/// 依畫面寬度，把左右邊界放到畫面兩側
/// </summary>
public class ShowBorder : MonoBehaviour
{
	/// <summary>左邊界</summary>
	public Transform leftBorder;
	/// <summary>右邊界</summary>
	public Transform rightBorder;

	protected virtual void Start()
	{
		Initailize();
	}

	/// <summary>
	/// 以照到這個物件的攝影機，把邊界移到畫面左右兩側
	/// </summary>
	protected virtual void Initailize()
	{
		Camera viewCamera = null;
		foreach (Camera cam in Camera.allCameras)
		{
			// A layer number picks one bit of the culling mask: layer 8 tests 1 << 8, which is
			// 256.
			if ((cam.cullingMask & (1 << gameObject.layer)) != 0)
			{
				viewCamera = cam;
				break;
			}
		}
		// If no camera renders this layer, both borders stay where they are.
		if (viewCamera == null)
			return;

		PlaceAtScreenEdge(leftBorder, viewCamera, 0f);
		PlaceAtScreenEdge(rightBorder, viewCamera, 1f);
	}

	private static void PlaceAtScreenEdge(Transform border, Camera viewCamera, float viewportX)
	{
		Vector3 viewportPos = viewCamera.WorldToViewportPoint(border.position);
		viewportPos.x = viewportX;
		border.position = viewCamera.ViewportToWorldPoint(viewportPos);
	}
}
