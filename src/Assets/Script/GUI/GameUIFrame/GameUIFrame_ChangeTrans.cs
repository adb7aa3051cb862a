/*
 * Snaps a UI transform onto one of two anchors by frame version, copying position, scale and
 * rotation, then reparenting it.
 */
using UnityEngine;

public class GameUIFrame_ChangeTrans : GameUIFrame {

	public Transform sourceTrans;
	public Transform iphone5Trans;
	public Transform iphone4Trans;
	public override void ChangeFrameVertion(GameUIFrameVersion vertion)
	{
		if(vertion == GameUIFrameVersion.BetweenIpadAndIphone5)
		{
			CopyTrans(sourceTrans, iphone4Trans);
			sourceTrans.parent = iphone4Trans;
		}
		else
		{
			// Every version other than BetweenIpadAndIphone5, including iPad, uses the iphone5
			// anchor.
			CopyTrans(sourceTrans, iphone5Trans);
			sourceTrans.parent = iphone5Trans;
		}
	}
	
	void CopyTrans(Transform source, Transform target)
	{
		source.position = target.position;
		source.localScale = target.localScale;
		source.localRotation = target.localRotation;
	}
}
