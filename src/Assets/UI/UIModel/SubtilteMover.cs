/*
 * Scrolls subtitle text upward at moveSpeed units per second until it passes the target height,
 * then disables itself. Reset fills the text and starts the scroll. Stop jumps to the end, and
 * timeSpan counts the seconds scrolled.
 */
using UnityEngine;

public class SubtilteMover : MonoBehaviour
{
	const float CAMERA_HEIGHT = 768f;
	
	public SpriteTextWithShadow subTitle;
	public float timeSpan;

	Transform subTitleTrans;
	float floTargetHeight;
	public float moveSpeed = CAMERA_HEIGHT;
	Vector3 currentPos = new Vector3(0f, -200f,10f);
	
	void OnDestroy()
	{
		if(subTitle != null)
		{
			subTitle.Text = string.Empty;
		}
	}
	
	void Awake()
	{
		LanguageChanger changer = subTitle.GetComponent<LanguageChanger>();
		if(changer != null)
			changer.Change(false);
		
		subTitleTrans = subTitle.transform;
		
		// Stays idle until Reset enables it.
		enabled = false;
	}
	
	void Update () 
	{
		if(currentPos.y < floTargetHeight)
		{
			timeSpan += Time.deltaTime;
			currentPos += Vector3.up * moveSpeed * Time.deltaTime;
			subTitleTrans.localPosition = currentPos;
		}
		else
		{
			enabled = false;
		}
	}
	
	public void Reset( string text, float speed)
	{
		subTitle.Text = text;
		moveSpeed = speed;

		// Half the 768-unit camera height plus the text height, so the text fully clears the top.
		// A text 100 units tall gives a target of 484.
		floTargetHeight = CAMERA_HEIGHT / 2f + subTitle.TextRenderer.bounds.size.y;

		currentPos = new Vector3(0, -220f, 10f);
		subTitleTrans.localPosition = currentPos;
		
		timeSpan = 0f;
		enabled = true;
	}
	
	public void Stop()
	{
		// Jumps to the target height, with x and z set to 0.
		subTitleTrans.localPosition = Vector3.up * floTargetHeight;

		enabled = false;
	}
}
