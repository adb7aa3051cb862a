/*
 * Opens a tutorial prefab the first time its tutorial is reached. With no triggerButton the check
 * runs once in Awake; otherwise it runs every time the button raises selectingEvent. OnDestroy
 * unsubscribes and destroys the spawned tutorial.
 */
using UnityEngine;

public class TutorialChecker : MonoBehaviour
{
    public TutorialType type;
    public string prefabName;
    public SubMenuIcon triggerButton;

    private GameObject tutorial;

    void OnDestroy()
    {
        if (tutorial != null)
        {
            Destroy(tutorial);
            tutorial = null;
        }
        if(triggerButton != null)
        {
            triggerButton.selectingEvent -= CheckTutorial;
        }
    }

    void Awake()
    {
        if (triggerButton == null)
        {
            CheckTutorial();
        }
        else
        {
            triggerButton.selectingEvent += CheckTutorial;
        }
    }

    private void CheckTutorial()
    {
        // Only NotFinish (-1) spawns the prefab; the reported event is TUTORIAL_STEP03 for equip
        // and TUTORIAL_STEP02 otherwise.
        if (PlayerData.tutorialCompleteState[(int)type] == (int)TutorialCompletState.NotFinish)
        {
            if (VersionControl.UseMuneris)
            {
                if (type == TutorialType.equip)
                {
                    Muneris.AppEvent.AppEvents.Report("TUTORIAL_STEP03");
                }
                else
                {
                    Muneris.AppEvent.AppEvents.Report("TUTORIAL_STEP02");
                }
            }

            GameObject tempObject = (GameObject)Resources.Load("GamePrefab/Menu/Tutorial/"+prefabName, typeof(GameObject));
            tutorial = Instantiate(tempObject, tempObject.transform.position, Quaternion.identity) as GameObject;
            // Marking it Working (0) keeps later selections from spawning a second copy;
            // MenuEndStep later writes Finished (1).
            PlayerData.tutorialCompleteState[(int)type] = (int)TutorialCompletState.Working;
        }
    }

    public enum TutorialCompletState
    {
        NotFinish = -1,
        Working,
        Finished
    }

    public enum TutorialType
    {
        /// <summary>
        /// Values index PlayerData.tutorialCompleteState: equip is 0 and skill is 1.
        /// </summary>
        equip,
        skill
    }
}
