/*
 * Builds buttonNum big-map buttons from a prefab under this object. Each button is linked to the
 * MapPathNode with the same index in mapPath, and gets an index-based smallMapID and infoTextID
 * and a neededMapID from a fixed table. ShowInputButton shows or hides the MeshRenderer of each
 * child button's input detector.
 */
using UnityEngine;

public class BigMapButtonSettingFace : MonoBehaviour {

    public BigMapButton bigMapButtonPrefab;
    public MapPath mapPath;
    public int buttonNum = 8;

    public void CreateMapButton()
    {
        BigMapButton[] buttonList = GetComponentsInChildren<BigMapButton>();
        // Path nodes are matched to buttons by index, so mapPath needs at least buttonNum
        // MapPathNode children.
        MapPathNode[] pathNodeList = mapPath.GetComponentsInChildren<MapPathNode>();
        BigMapButton newButton = null;


        Transform buttonTransform = transform;
        for (int i = 0; i < buttonNum; i++)
        {
            if (buttonList != null 
                && i < buttonList.Length)
            {
                for (int j = 0; j < buttonList.Length; j++)
					if (j == buttonList[i].smallMapID){
                    {
                    newButton = Instantiate(bigMapButtonPrefab,
                        buttonList[i].transform.position, buttonList[i].transform.rotation) as BigMapButton;
                    Destroy(buttonList[i].gameObject);
					}
                }
            }
            else
            {
                // Once the existing children run out, new buttons are placed at this object's own
                // position.
                newButton = Instantiate(bigMapButtonPrefab,
                    buttonTransform.position, buttonTransform.rotation) as BigMapButton;
            }
            // When no button exists for this index, a warning is logged and the remaining buttons
            // are not built.
            if (newButton == null)
            {
                Debug.LogWarning("have problem when build button.");
                return;
            }
			newButton.transform.parent = buttonTransform;
            newButton.name = "button" + i;
            newButton.smallMapID = i;
            // infoTextID counts up from 90001, so the button at index 3 gets 90004.
            newButton.infoTextID = 90001 + i;

            newButton.targetNode = pathNodeList[i];
            // neededMapID comes from a fixed per-index table, and any index above 8 uses the same
            // value as index 8.
            switch (i)
            {
                case 0:
                    newButton.neededMapID =0;
                    break;
                case 1:
                    newButton.neededMapID = 105;
                    break;
                case 2:
                    newButton.neededMapID = 205;
                    break;
                case 3:
                    newButton.neededMapID = 308;
                    break;
                case 4:
                    newButton.neededMapID = 407;
                    break;
                case 5:
                    newButton.neededMapID = 508;
                    break;
                case 6:
                    newButton.neededMapID = 607;
                    break;
                case 7:
                    newButton.neededMapID = 708;
                    break;
                case 8:
                    newButton.neededMapID = 807;
                    break;
                default:
                    newButton.neededMapID = 807;
                    break;
            }
        }
    }

    public void ShowInputButton(bool showState)
    {
        BigMapButton[] buttonList = GetComponentsInChildren<BigMapButton>();
        for (int i = 0; i < buttonList.Length; i++)
        {
            buttonList[i].inputDetectButton.GetComponent<MeshRenderer>().enabled = showState;
        }
    }
}
