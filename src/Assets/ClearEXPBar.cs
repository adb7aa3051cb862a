/*
 * Fills a bar by scaling only Bar[1] along x and sliding it so the fill shrinks toward one side.
 */
using UnityEngine;

public class ClearEXPBar : MonoBehaviour {
	public Transform[] Bar = new Transform[2];
	public float ZeroPos = 1.1f;

	public void SetBar(float percent){
		Bar [1].localScale = new Vector3 (percent, Bar [1].localScale.y, Bar [1].localScale.z);
		// The x offset grows as the fill shrinks: percent 0.5 gives 1.1 * 0.5 = 0.55, and percent
		// 1 gives 0.
		Bar [1].localPosition = new Vector3 (ZeroPos * (1f - percent), Bar [1].localPosition.y, Bar [1].localPosition.z);
	}
}
