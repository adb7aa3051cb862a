/*
 * Exposes the most recently enabled instance statically. When the feature flag is on, showing
 * picks UI text 251, 252 or 253 at random, since the integer Random.Range excludes 254. When the
 * flag is off, the whole object is deactivated.
 */
using UnityEngine;

public class CPMessageControl : MonoBehaviour
{
	public static CPMessageControl instance;

	public SpriteText Message;

	private void OnEnable()
	{
		instance = this;
	}

	public void IsShowCPMessage(bool IsShow)
	{
		if (VersionControl.TurboChargingPoints)
		{
			if (IsShow)
			{
				int pID = Random.Range(251, 254);
				Message.gameObject.SetActive(true);
				Message.SetFont(LanguageManager.instance.curTextAsset, LanguageManager.instance.curLanguageMat);
				Message.Text = TextTable.get_UITextByID(pID);
			}
			else
			{
				Message.gameObject.SetActive(false);
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}
}
