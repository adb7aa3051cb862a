/*
 * Posts the achievement shown in GUIAchievement to Facebook through Muneris and pays a reward on
 * success. postingAchID is the state every handler shares: it is -1 when idle, and otherwise holds
 * the achievement awaiting a result. Handlers return early on -1 and reset it on failure, so a
 * repeat press for the same achievement is ignored until the id is reset. A press needs a login
 * first, and the handler methods report outcomes through MessageBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Muneris.Facebook;
using UnityEngine;

public class ButtonFacebook : MonoBehaviour {
    private string userName;

    private int postingAchID = -1;

    private void OnDestroy() {
    }

    private void Start() {
    }

    public void OnButtonRelease() {
        if(!GUIAchievement.control.enableFacebook()) {
            return;
        }
        // For example, with 5 pending and nowAchID 5 the press is ignored; with nowAchID 7 the
        // pending id becomes 7 and a new attempt starts.
        if(this.postingAchID != GUIAchievement.control.nowAchID) {
            this.postingAchID = GUIAchievement.control.nowAchID;
            // If the player is not logged in, the id stays pending so SessionOpenedEvent can post
            // it later.
            if(this.CheckLogin()) {
                this.PoseMessageWithAccount();
            }
        }
    }

    private bool CheckLogin() {
        if(!global::Muneris.Facebook.Facebook.IsLoggedIn()) {
            Muneris.Facebook.Facebook.LoginForRead();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Resetting the id lets the next press retry.
    /// </summary>
    private void LoginFailedEvent(string obj) {
        this.postingAchID = -1;
        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(100), MessageWindowType.OK, null, null, 2, 1);
    }

    private void SessionOpenedEvent() {
        this.PoseMessageWithAccount();
    }

    private void DialogFailedEvent(string error) {
        if(this.postingAchID == -1) {
            return;
        }
        int num = this.postingAchID;
        this.postingAchID = -1;
        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(71) + TextTable.get_AchievementTextByID(num)
             + TextTable.get_UITextByID(72) + TextTable.get_UITextByID(87), MessageWindowType.OK, null, null, 2, 1);
    }

    private void DialogCompletedWithUrlEvent(string obj) {
        // A result URL without "post" in it counts as a failure.
        if(!obj.Contains("post")) {
            this.DialogFailedEvent(obj);
            return;
        }
        this.DoPostSuccess();
    }

    private void DoPostSuccess() {
        if(this.postingAchID == -1) {
            return;
        }
        int num = this.postingAchID;
        // When this returns false, the id stays pending and no reward is paid, so repeat presses
        // for that achievement are ignored.
        if(!AchievementManager.addToFacebook(num)) {
            return;
        }
        this.postingAchID = -1;
        // The check is hidden only if the window still shows the posted achievement.
        if(num == GUIAchievement.control.nowAchID) {
            GUIAchievement.control.facebookCheck.Hide(false);
        }
        PlayerData.money += 500;
        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(71) + TextTable.get_AchievementTextByID(num)
             + TextTable.get_UITextByID(72) + TextTable.get_UITextByID(86), MessageWindowType.OK, null, null, 2, 1);
        MessageBox.Instance.AddMessage(TextTable.get_UITextByID(90) + 500 + TextTable.get_UITextByID(85), MessageWindowType.OK, null, null, 2, 1);
    }

    private void PoseMessageWithAccount() {
        if(this.postingAchID == -1) {
            return;
        }
        AchievementData data = AchievementLoader.GetData(this.postingAchID);
        if(data != null) {
            string titleText = TextTable.get_AchievementTextByID(data.intTextID);
            string text = TextTable.get_AchievementTextByID(data.intDesID);
            // The caption joins the shared prefix, the title wrapped in UI texts 71 and 72, and
            // the description.
            string text2 = TextTable.get_AchievementTextByID(0) + TextTable.get_UITextByID(71) + titleText + TextTable.get_UITextByID(72) + ": " + text;
            Hashtable parameters = new Hashtable {
            {
                "link",
                "https://www.facebook.com/pages/Example-Game-Community/1000000000000000"
            }, {
                "name",
                TextTable.get_UITextByID(97) + titleText
            }, {
                "picture",
                "http://cdn.example/images/icon_75x75.png"
            }, {
                "caption",
                text2
            }
        };
            List<string> list = new List<string> {
            "publish_actions"
        };
            // Sends a GET on me with publish_actions and a fresh Guid id; postingAchID stays set
            // until a handler resets it.
            Muneris.Facebook.Facebook.ExecuteApi("me", parameters, list, HttpMethod.GET, new Hashtable {
            {
                "id",
                Guid.NewGuid().ToString()
            }
        });
        } else {
            // An unknown id is dropped so later presses are not blocked.
            this.postingAchID = -1;
        }
    }

    private void PostMessage(string error, object result) {
        if(error != null) {
            this.postingAchID = -1;
            // Offline errors show UI text 99, and other errors show their raw text.
            if(error.Contains("offline")) {
                MessageBox.Instance.AddMessage(TextTable.get_UITextByID(99), MessageWindowType.OK, null, null, 2, 1);
            } else {
                MessageBox.Instance.AddMessage(error, MessageWindowType.OK, null, null, 2, 1);
            }
            return;
        }
        if(this.postingAchID == -1) {
            return;
        }
        if(result.GetType() == typeof(ArrayList)) {
            Debug.Log("ArrayList");
        } else if(result.GetType() == typeof(Hashtable)) {
            Debug.Log("Hashtable");
        }
        // Assumes result is a Hashtable holding a name entry; the type checks above only log.
        string text = (result as Hashtable)["name"].ToString();
        AchievementData data = AchievementLoader.GetData(this.postingAchID);
        if(data != null) {
            string text2 = TextTable.get_AchievementTextByID(data.intTextID);
            string text3 = TextTable.get_AchievementTextByID(data.intDesID);
            string text4 = TextTable.get_AchievementTextByID(0) + TextTable.get_UITextByID(71) + text2 + TextTable.get_UITextByID(72) + ": " + text3;
        } else {
            this.postingAchID = -1;
        }
    }
}
