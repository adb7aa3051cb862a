/*
 * Switches the attached camera off while any listed panel manager has a transition running, and
 * back on afterwards. A missing camera, or a null array or first entry, disables this component
 * for good.
 */
using UnityEngine;

public class CameraControlByPanelMoving : MonoBehaviour
{
	public UIPanelManager[] panelManagers;

	private Camera myCamera;

	private void Awake()
	{
		myCamera = GetComponent<Camera>();
		if (myCamera == null)
		{
			Debug.Log("myCamera == null in " + base.gameObject.name);
			base.enabled = false;
		}
	}

	private void Update()
	{
		if (panelManagers == null || panelManagers[0] == null)
		{
			Debug.Log("panelManagers == null || panelManagers[0] == null in " + base.gameObject.name);
			base.enabled = false;
			return;
		}
		bool enabled = true;
		for (int i = 0; i < panelManagers.Length; i++)
		{
			if (panelManagers[i].TransitioningPanelCount > 0)
			{
				enabled = false;
				break;
			}
		}
		if (myCamera.enabled != enabled)
		{
			myCamera.enabled = enabled;
		}
	}
}
