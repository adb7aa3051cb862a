/*
 * Blinks two arrow meshes in a repeating three-step cycle by switching their renderers on and off;
 * Awake caches both MeshRenderers so Update does no lookups.
 */
using UnityEngine;

public class ArrowAni : MonoBehaviour
{

	public GameObject arrow1;
	public GameObject arrow2;
	Renderer arrowRender1;
	Renderer arrowRender2;
	public float Speed = 5f;

	void Awake()
	{
		arrowRender1 = arrow1.GetComponent<MeshRenderer>();
		arrowRender2 = arrow2.GetComponent<MeshRenderer>();
	}

	void Update()
	{
		// Speed 5 makes each step last 0.2 seconds.
		switch (Mathf.FloorToInt(Time.time * Speed % 3))
		{
			case 0:
				arrowRender1.enabled = true;
				arrowRender2.enabled = false;
				break;
			case 1:
				arrowRender1.enabled = true;
				arrowRender2.enabled = true;
				break;
			case 2:
				arrowRender1.enabled = false;
				arrowRender2.enabled = false;
				break;
		}
	}
}
