/*
 * Popup for a completed achievement, showing its text, reward, icon and share buttons. Start
 * registers the static control and hides the popup. For version type 2 or the TordaVex version,
 * Start also removes the share row and moves the reward text up 150. ShowCompleteGUI fills and
 * shows the popup. DisableGUI hides it, clears AchievementManager.newAchievement, fires the
 * one-shot disableGUIEvent and saves player data. enableTwitter and enableFacebook return false,
 * with a message, when the current achievement was already shared there.
 */
using UnityEngine;

public class GUIAchievement : MonoBehaviour
{
	public delegate void DisableGUIDelegate();
	public DisableGUIDelegate disableGUIEvent;
	
	public static GUIAchievement control;
	/// <summary>
	/// False before Start has run and after the object is destroyed.
	/// </summary>
	public static bool IsShowing{get{ if (control == null) return false;else return control.booIsShowing;}}
	
	public int nowIdx;
	public int nowAchID;
	public SpriteText achString;
	public SpriteText rewardString;
	public SpriteText achContentString;
	public SpriteText shareString;
	public PackedSprite achIcon;
	public PackedSprite facebookCheck;
	public PackedSprite twitterCheck;
	public GameObject facebookIcon;
	public GameObject twitterIcon;
	public GameObject PlaneMidBottom;
	public GameObject BoarderBottomL;
	public GameObject BoarderBottomR;
	public GameObject ShareText;
	public GameObject RewardText;
	private GameObject myGameObject;
	private Transform myTrans;
	private Animation popAnimation;
	private bool booIsShowing;

	void OnDestroy()
	{
		achIcon = null;
		control = null;
		myGameObject = null;
		disableGUIEvent = null;
		if (achString != null)
			achString.text = null;
		if (rewardString != null)
			rewardString.text = null;
		if (achContentString != null)
			achContentString.text = null;
		if (shareString != null)
			shareString.text = null;
	}
	
	void Start()
	{
		control = this;
		myGameObject = gameObject;
		myTrans = transform;
		popAnimation = animation;
		
		// Hidden right after Start, so only ShowCompleteGUI brings it up.
		myGameObject.SetActive(false);
		
		shareString.Text = TextTable.get_UITextByID(55);
		
		if (VersionControl.VersionType == 2 || VersionControl.ShowTordaVexVersion){
			facebookIcon.SetActive(false);
			twitterIcon.SetActive(false);
			PlaneMidBottom.SetActive(false);
			BoarderBottomL.SetActive(false);
			BoarderBottomR.SetActive(false);
			ShareText.SetActive(false);
			RewardText.transform.position += Vector3.up * 150;
		}
	}
	
	public bool ShowCompleteGUI(AchievementData data)
	{	
		booIsShowing = true;
		nowAchID = data.intID;
		myGameObject.SetActive(true);
		
		
		
		// Each check mark shows only when the achievement id is already in that service's shared
		// list.
		facebookCheck.Hide(!AchievementManager.FBAchievement.Contains(nowAchID));
		twitterCheck.Hide(!AchievementManager.TwitterAchievement.Contains(nowAchID));
		
		// Type 1 hides the Facebook icon and moves Twitter to x -20.6. Any other type leaves the
		// layout as it is.
		switch(VersionControl.VersionType)
		{
		case 0://global 
			break;
		case 1://cannot use facebook
			facebookIcon.SetActive(false);
			twitterIcon.transform.localPosition = new Vector3(-20.6f,twitterIcon.transform.localPosition.y,twitterIcon.transform.localPosition.z);
			break;
		}
		
		if (popAnimation != null)
			popAnimation.Play();
		
		// Takes the parent's x, sets y to 0, and sets z to the parent's z plus its own. For
		// example, parent (10,5,2) with own z 3 gives (10,0,5).
		myTrans.position = myTrans.parent.position - Vector3.up * myTrans.parent.position.y + Vector3.forward * myTrans.position.z;
		achString.GetComponent<LanguageChanger>().Change(false);
		achString.Text =TextTable.get_AchievementTextByID(data.intTextID);
		rewardString.GetComponent<LanguageChanger>().Change(false);
		rewardString.Text = TextTable.get_UITextByID(58) + TextTable.get_AchievementTextByID(data.intRewardTextID);
		achContentString.GetComponent<LanguageChanger>().Change(false);
		achContentString.Text = TextTable.get_AchievementTextByID(data.intDesID);
		// The share text is reset only when Change returns true.
		if (shareString.GetComponent<LanguageChanger>().Change(false))
			shareString.Text = TextTable.get_UITextByID(55);
		achIcon.PlayAnim(0, data.intIconID+1);
		
		return true;
	}
	
	public void changeRewardString(string changeStr)
	{
		rewardString.Text = changeStr;
	}
	
	/// <summary>
	/// Returns true unless this achievement is already in the Twitter list.
	/// </summary>
	public bool enableTwitter()
	{
		if(AchievementManager.TwitterAchievement.Contains(nowAchID))
		{
			MessageBox.Instance.AddMessage( TextTable.get_UITextByID(88), MessageWindowType.OK, null, null, 2 ,1);
			return false;
		}
		return true;

	}
	
	public bool enableFacebook()
	{
		if(AchievementManager.FBAchievement.Contains(nowAchID))
		{
			MessageBox.Instance.AddMessage(TextTable.get_UITextByID(89), MessageWindowType.OK, null, null, 2 ,1);
			return false;
		}
		return true;
	}
	
	public void DisableGUI()
	{
		booIsShowing = false;
		AchievementManager.newAchievement.Clear();
		nowIdx = 0;
		nowAchID = 0;
		myGameObject.SetActive(false);
		
		// The handler is cleared after one call, so a later DisableGUI does not run it again.
		if (disableGUIEvent != null)
		{
			disableGUIEvent();
			disableGUIEvent = null;
		}
		
		PlayerData.SavePlayerData();
	}
}
