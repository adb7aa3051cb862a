/*
 * Posts the shown achievement to Twitter and pays a reward on success. postingAchID marks the
 * achievement in flight, with -1 meaning none. Release sets it, and the success, failure and login
 * handlers either clear it or post with it.
 */
using UnityEngine;

public class ButtonTwitter : MonoBehaviour
{
    private int postingAchID = -1;

    void OnDestroy()
    {
    }

    void Start()
    {

    }

    public void OnButtonRelease()
    {
        // A second release for the same achievement does nothing while that achievement is still
        // in flight.
        if (!GUIAchievement.control.enableTwitter())
            return;
        if (postingAchID != GUIAchievement.control.nowAchID)
        {
            postingAchID = GUIAchievement.control.nowAchID;
            if (CheckLogin())
            {
                PostMessage();
            }
        }
    }

    bool CheckLogin()
    {
        // Always reports logged in, so release goes straight to PostMessage.
        return true;
    }

    void TwitterPostSuccessEvent(object response)
	{
        TwitterPostSuccessEvent();
	}
	
	void TwitterPostSuccessEvent()
	{        
        // Ignores a success when nothing is in flight.
        if (postingAchID == -1)
        {
            return;
        }
        int id = postingAchID;
        // If addToTwitter returns false, no reward is paid and postingAchID stays set.
        if (!AchievementManager.addToTwitter(id))
        {
            return;
        }
        // Hides the check only if the panel still shows the posted achievement.
        if (id == GUIAchievement.control.nowAchID)
        {
            GUIAchievement.control.twitterCheck.Hide(false);
        }
        postingAchID = -1;

        PlayerData.money += 500;

        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(71) + TextTable.get_AchievementTextByID(id) + TextTable.get_UITextByID(72) + TextTable.get_UITextByID(86), MessageWindowType.OK, null, null);
        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(90) + 500.ToString() + TextTable.get_UITextByID(85), MessageWindowType.OK, null, null);
    }
    void TwitterPostFailedEvent(string err)
    {
        postingAchID = -1;
        // Picks a message by a substring of the error text and falls back to the raw text.
        if (err.Contains("duplicate"))
        {
            MessageBox.Instance.AddMessage(TextTable.get_UITextByID(98), MessageWindowType.OK, null, null);
        }
        else if (err.Contains("offline"))
        {
            MessageBox.Instance.AddMessage(TextTable.get_UITextByID(99), MessageWindowType.OK, null, null);
        }
        else
        {
            MessageBox.Instance.AddMessage(err, MessageWindowType.OK, null, null);
        }
    }

    void TwitterLoginEvent(string username)
    {
        Debug.Log(username + " from TwitterLoginEvent in ButtonTwitter");
        TwitterLoginEvent();
    }

    void TwitterLoginEvent()
    {
        PostMessage();
    }

    void TwitterLoginFailedEvent(string obj)
    {
        postingAchID = -1;
        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(100), MessageWindowType.OK, null, null);
    }

    void PostMessage()
    {
        // Does nothing when no data exists for the id; otherwise assembles a message from
        // achievement text 0, the name and the description.
        AchievementData d = AchievementLoader.GetData(postingAchID);

        if (d != null)
        {
            string name = TextTable.get_AchievementTextByID(d.intTextID);
            string des = TextTable.get_AchievementTextByID(d.intDesID);
            string url = TextTable.get_AchievementTextByID(0);
            string message = url + TextTable.get_UITextByID(71) + name + TextTable.get_UITextByID(72) + ": " + des;
        }
    }
}
