/*
 * Hides a set of sprites when the current frame version matches one of the inherited per-version
 * flags. Unlike the base, it keeps updating, reapplying the check every frame for about five
 * seconds before disabling itself.
 */
using UnityEngine;

public class GameUIFrame_Hide : GameUIFrame {

	public PackedSprite[] sources;

	private float timeToStopUpdate = 0.0f;

	public override void Start () {
		ChangeFrameVertion(SystemData.uiFrameVertion);
	}

	void Update()
	{
		ChangeFrameVertion(SystemData.uiFrameVertion);
		timeToStopUpdate += Time.deltaTime;
		if(timeToStopUpdate > 5.0f)
		{
			this.enabled = false;
		}
	}

	public override void ChangeFrameVertion(GameUIFrameVersion vertion)
	{
		// A version matching none of the three named ones falls to the ipad flag.
		bool canHide = false;
		if(vertion == GameUIFrameVersion.BetweenIpadAndIphone5)
		{
			if(betweenIpadAndIphone5)
			{
				canHide = true;
			}
		}
		else if(vertion == GameUIFrameVersion.BiggerIphone5)
		{
			if(biggerIphone5)
			{
				canHide = true;
			}
		}
		else if(vertion == GameUIFrameVersion.Iphone5)
		{
			if(iphone5)
			{
				canHide = true;
			}
		}
		else
		{
			if(ipad)
			{
				canHide = true;
			}
		}

		if(canHide)
		{
			for(int i = 0; i < sources.Length; ++i)
			{
				sources[i].Hide(true);
			}
		}
	}
}
