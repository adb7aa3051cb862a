/*
 * Builds buttonNum small-map buttons from a prefab under this object and fills in each button's
 * IDs from bigMapID and its index. Existing SmallMapButton children are replaced while their
 * position, rotation and mapType are kept. ShowInputButton shows or hides the MeshRenderer of each
 * child button's input detector.
 */
using UnityEngine;

public class SmallMapButtonSettingFace : MonoBehaviour {

	public SmallMapButton smallMapButtonPrefab;
    public int firstPassedMapID;// map id for first level
    public int bigMapID;
    public int buttonNum = 8;

	public void CreateMapButton()
    {
        SmallMapButton[] buttonList = GetComponentsInChildren<SmallMapButton>();
        SmallMapButton newButton;
        Transform buttonTransform = transform;
        for (int i = 0; i < buttonNum; i++)
        {
            // Existing children are replaced one for one in GetComponentsInChildren order; once
            // they run out, new buttons are placed at this object's own position.
            if (buttonList != null && i < buttonList.Length)
            {
                newButton = Instantiate(smallMapButtonPrefab,
                    buttonList[i].transform.position, buttonList[i].transform.rotation) as SmallMapButton;
                newButton.mapType = buttonList[i].mapType;
                Destroy(buttonList[i].gameObject);
            }
            else
            {
                newButton = Instantiate(smallMapButtonPrefab,
                    buttonTransform.position, buttonTransform.rotation) as SmallMapButton;
            }

            // Assigning transform.parent keeps world scale, so localScale is reset to one
            // afterwards to make the button take this object's scale.
            newButton.transform.parent = buttonTransform;
            newButton.transform.localScale = Vector3.one;
      
			newButton.name =("button"+i);
            if (i == 0)
            {
                // The first button needs firstPassedMapID, which is set in the Inspector, rather
                // than a map of this big map.
                newButton.neededMapID = firstPassedMapID;
            }
            else {
                // Every later button needs the one before it: with bigMapID 3, the button at index
                // 2 needs 302 and gets dataID 303.
                newButton.neededMapID = bigMapID * 100 + i;
            }

            newButton.dataID = bigMapID * 100 + i+1;
            // The name and text ID reuse the same number: dataID 303 gives mapName Level0303 and
            // infoTextID 90303.
            newButton.mapName = "Level0" + (bigMapID * 100 + i+1);
            newButton.infoTextID = 90000 + (bigMapID * 100 + i+1);
        }
    }

    public void ShowInputButton(bool showState)
    {
        SmallMapButton[] buttonList = GetComponentsInChildren<SmallMapButton>();
        for (int i = 0; i < buttonList.Length; i++)
        {
            buttonList[i].inputDetectButton.GetComponent<MeshRenderer>().enabled = showState;
        }
    }
}
