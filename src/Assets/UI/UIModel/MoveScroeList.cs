/*
 * Moves a UIScrollList forward by floSpeed divided by its item count per second, clamped to 0..1.
 */
using UnityEngine;

public class MoveScroeList : MonoBehaviour {
	
	public UIScrollList uiScrollList;
	
	public float floSpeed = 10f;
	
	public void Move()
	{
		uiScrollList.ScrollListTo(Mathf.Clamp01( uiScrollList.ScrollPosition + floSpeed/uiScrollList.Count * Time.deltaTime));
	}
}
