/*
 * A debug button whose Type picks the action on release. Type 0 hits every enemy from ChaData for
 * 99999, types 1 and 2 clear the enemies and call PlayerisReadyGo (type 2 passes an extra true),
 * and type 4 hits each child of Objects for 999999. Any other value does nothing. Afterwards the
 * button sends OnButtonRelease to the object named Pause.
 */
using System;
using UnityEngine;

public class ButtonGM : MonoBehaviour
{
    public void OnButtonRelease()
    {
        switch (this.Type)
        {
            case 0:
                {
                    GameObject[] enemysGameObjects = ChaData.GetEnemysGameObjects(new int[]
                    {
                        -1
                    });
                    for (int i = 0; i < enemysGameObjects.Length; i++)
                    {
                        enemysGameObjects[i].SendMessage("Hit", 99999f, SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                }
            case 1:
                StateControl.CleanEnemysWhenClear(true);
                StateControl.PlayerisReadyGo(PlayerData.playerID);
                break;
            case 2:
                StateControl.CleanEnemysWhenClear(true);
                StateControl.PlayerisReadyGo(PlayerData.playerID, true);
                break;
            case 4:
                {
                    GameObject gameObject = GameObject.Find("Objects");
                    if (gameObject == null)
                    {
                        // Returning here also skips the Pause message below.
                        return;
                    }
                    foreach (Transform transform2 in gameObject.transform)
                    {
                        transform2.SendMessage("Hit", 999999f, SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                }
        }
        GameObject.Find("Pause").SendMessage("OnButtonRelease", SendMessageOptions.DontRequireReceiver);
    }

    public int Type;
}
