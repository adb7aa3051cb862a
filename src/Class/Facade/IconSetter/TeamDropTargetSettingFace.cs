/*
 * Replaces the CharacterIcon of every TeamDropTarget under this object with a fresh copy of
 * characterIconPrefab at the old icon's position, parented to the drop target.
 */
using UnityEngine;

public class TeamDropTargetSettingFace : MonoBehaviour
{

    public CharacterIcon characterIconPrefab;

    public void SetAllCharacterIcon()
    {
        TeamDropTarget[] dropTargets = GetComponentsInChildren<TeamDropTarget>();
        for (int i = 0; i < dropTargets.Length; i++)
        {
            CharacterIcon oldIcon = dropTargets[i].characterIcon;
            CharacterIcon newIcon = Instantiate(characterIconPrefab,
                                                oldIcon.transform.position,
                                                Quaternion.identity) as CharacterIcon;
            newIcon.transform.parent = dropTargets[i].transform;
            // The copy's properties object and its own input button are discarded, and the
            // UIButton already under the drop target becomes its input detector.
            Destroy(newIcon.properties.gameObject);
            newIcon.properties = null;
            if (newIcon.inputDetectButton != null)
            {
                Destroy(newIcon.inputDetectButton.gameObject);
            }
            newIcon.inputDetectButton = dropTargets[i].GetComponentInChildren<UIButton>();
            if (newIcon.inputDetectButton == null)
            {
                Debug.Log("newIcon.inputDetectButton == null");
            }
            // The old icon is destroyed only after its position was used to place the copy.
            Destroy(oldIcon.gameObject);
            dropTargets[i].characterIcon = newIcon;
        }
    }
}
