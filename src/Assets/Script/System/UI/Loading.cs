/*
 * Controls the loading screen: Value drives the progress bar clamped to 0..1, Initailize widens
 * the bar to match the border layout, and Hide shows every part at once but hides them after a 0.2
 * second delay, so a show that follows quickly cancels the pending hide. booLastHideState records
 * the last requested state, and repeat requests for that state are ignored.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 讀取動畫類別
/// </summary>
public class Loading : ShowBorder
{
    /// <summary>讀取tip文字：包含讀取文字 和粗線條(和讀取bar同一個座標位置)，不包含細線條</summary>
    public PackedSprite loadingText;
    /// <summary>讀取BG(淺灰色)</summary>
    public UIButton loadingBG;
    /// <summary>讀取條</summary>
    public LoadingBar loadingBar;

    /// <summary>讀取背景左方的尖角</summary>
    public PackedSpriteCollector leftCollector;
    /// <summary>讀取背景右方的尖角</summary>
    public PackedSpriteCollector rightCollector;
	
    /// <summary>讀取時用的基板銀河</summary>
	public MeshRenderer[] otherMesh;
	
    /// <summary>讀取畫面的已讀取比例，由0到1</summary>
    public float Value
    {
        set { loadingBar.bar.Value = Mathf.Clamp01(value); }
        get { return loadingBar.bar.Value; }
    }
    
    protected override void Initailize()
    {
        // Width is measured before and after the base layout; for example borders 800 apart that
        // end up 1000 apart give a scale of 1.25 for the bar.
        float previousWidth = rightBorder.position.x - leftBorder.position.x;
        
        base.Initailize();
        
        float widthScale = (rightBorder.position.x - leftBorder.position.x) / previousWidth;
        loadingBar.ScaleWidth(widthScale);

        // Places the text so its right edge sits 30 units short of the bar's right end, measured
        // from the bar's local x.
        float loadingTexPosX = loadingBar.transform.localPosition.x + loadingBar.BarWidth - loadingText.width - 30.0f;
        Transform loadingTextTransform = loadingText.transform; 
        loadingTextTransform.localPosition = new Vector3(loadingTexPosX, 
                                                         loadingTextTransform.localPosition.y, 
                                                         loadingTextTransform.localPosition.z);
    }
	
	private bool booLastHideState = false;
	public bool IsHidden()
	{
		return booLastHideState;
	}
    /// <summary>
    /// 回復讀取時必需的資料
    /// </summary>
    /// <param name="hide"></param>
    public void Hide(bool hide)
    {
		// Starts false, so the first Hide(true) runs but an initial Hide(false) is ignored.
		if (hide == booLastHideState) { return; }
		booLastHideState = hide;
		
        if (!hide)
        {
            loadingBG.Hide(false);
			loadingBar.Hide(false);
            leftCollector.Hide(false);
            rightCollector.Hide(false);
			for (int i=0;i<otherMesh.Length;i++)
			{
				otherMesh[i].enabled = true;
			}
			if (VersionControl.TurboChargingPoints)
			{
				CPMessageControl.instance.IsShowCPMessage(true);
			}

        }
        else
        {
        	//關閉讀取畫面，會讓連續轉場得到不好的效果(關掉讀取畫面後，就會開GUI模組，而且切畫面很快)
            StartCoroutine(DelayHide());
        }
    }

    private IEnumerator DelayHide()
    {	
        yield return new WaitForSeconds(0.2f);
        // If Hide(false) arrived during the wait, the state is false again and this hide is
        // dropped.
        if (!booLastHideState) { yield break; }
        
        loadingBG.Hide(true);
        loadingBar.bar.Value = 0;
        loadingBar.Hide(true);
        leftCollector.Hide(true);
        rightCollector.Hide(true);
		for (int i=0;i<otherMesh.Length;i++)
		{
			otherMesh[i].enabled = false;
		}
		if (VersionControl.TurboChargingPoints)
		{
			CPMessageControl.instance.IsShowCPMessage(false);
		}
    }
}
