/*
 * Resizes a framed window made of a background, four edge bars and four corners. Awake records the
 * background's rendered size, the bars' original scales and half the top bar's thickness, so
 * AdjustSize must come after Awake. AdjustSize scales the background to the content size plus one
 * border thickness, stretches the bars and moves the bars and corners to the new edges.
 */
using UnityEngine;

public class WindowSizeHandler : MonoBehaviour {
	
	public Transform topBar;
	public Transform BottomBar;
	public Transform LeftBar;
	public Transform RightBar;
	
	public Transform TLCor;
	public Transform TRCor;
	public Transform BLCor;
	public Transform BRCor;
	
	public Transform background1;
	
	Vector2 originSize ;
	
	
	Vector3 originVerticalScale;
	Vector3 originHorizonScale;
	
	float helfBorderSize;
	
	void Awake()
	{
		Bounds bound = background1.renderer.bounds;
		
		originSize.x = bound.size.x;
		originSize.y = bound.size.y;
		
		originVerticalScale = LeftBar.localScale;
		originHorizonScale = topBar.localScale;
		
		helfBorderSize = topBar.renderer.bounds.size.y *0.5f;
	}
	
	/// <summary>
	/// Example: originSize 100x100 and half border 5, AdjustSize(240,200) gives 250x210 and scale
	/// (2.5,2.1). The top bar goes to y=110 and the bottom to -110, the right bar to x=130 and the
	/// left to -130, and the corners to (±130,±110).
	/// </summary>
	public void AdjustSize(float width, float height)
	{
		width += helfBorderSize * 2f;
		height += helfBorderSize * 2f;
		
		Vector2 scale = Vector2.one;
		
		scale.x = width/originSize.x;
		scale.y = height/originSize.y; 
		
		background1.localScale = scale;
		
		Vector3 tempScale = originHorizonScale;
		tempScale.x *= scale.x;
		// Rounded up and widened by 2, so the horizontal bars are never shorter than the scaled
		// size.
		tempScale.x = Mathf.CeilToInt(tempScale.x) + 2 ;
		topBar.localScale	= tempScale;
		BottomBar.localScale = tempScale;
		
		tempScale = originVerticalScale;
		// The side bars take the height ratio on their local x scale.
		tempScale.x *= scale.y;
		LeftBar.localScale = tempScale;
		RightBar.localScale = tempScale;
	
		float hafHeight = height * 0.5f;
		float hafWidth = width * 0.5f;
		
		Vector3 dis = topBar.transform.localPosition;
		
		// The bar's centre sits half a border outside the content edge.
		dis.y = hafHeight + helfBorderSize;
		topBar.localPosition = dis;
		
		dis.y *= -1f;
		BottomBar.localPosition = dis;
		
		dis = LeftBar.localPosition;
		
		dis.x = hafWidth + helfBorderSize;
		RightBar.localPosition = dis;
		
		dis.x *= -1f;
		LeftBar.localPosition = dis;
		
		
		dis = TLCor.localPosition;		
		dis.y = topBar.localPosition.y;
		dis.x = LeftBar.localPosition.x;
		TLCor.localPosition = dis;

		dis.x *= -1f;
		TRCor.localPosition = dis;
		
		dis = BLCor.localPosition;
		dis.y = BottomBar.localPosition.y;
		dis.x = LeftBar.localPosition.x;
		BLCor.localPosition = dis;
		
		dis.x *= -1f;
		BRCor.localPosition = dis;
	}
}
