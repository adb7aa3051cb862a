/*
 * Runs a tutorial as an ordered chain of TutorialStep components. Start waits for the loading
 * screen to hide and, for game steps, for the game facade to finish initializing. It then gives
 * every step the shared facade, finger and mask references, initializes them all and enables only
 * the first. Update enables the next step once the current one reports IsComplete. ScanStep,
 * DeleteStepObject and InsertStepObject keep the steps array and the two-digit name prefixes of
 * the child objects in the same order.
 */
using UnityEngine;
using System.Collections;
using DragonTamerII_GameDefine;
using System.Collections.Generic;

public class TutorialStepController : MonoBehaviour
{
    public StepType type = StepType.gameStep;
    public TutorialGameFacade gameFacade;
    [HideInInspector]
    public MenuFacade menuFacede;
    public TutorialFinger finger;
    public TutorialMask mask;
    [HideInInspector]
    public TutorialStep[] steps;
    /// <summary>
    /// Index of the active step; only Update advances it.
    /// </summary>
    private int stepIndex = 0;
    public enum StepType
    {
        gameStep,
        MenuStep
    }

    void Awake()
    {
        if (type == StepType.MenuStep)
        {
            // Menu controllers find the facade by tag in Awake, so it is set before Start hands it
            // to the steps.
            menuFacede = GameObject.FindGameObjectWithTag("MenuFacade").GetComponent<MenuFacade>();
        }
    }

    IEnumerator Start()
    {
        while (!LevelLoader.instance.loading.IsHidden())
            yield return 0;
        if(type == StepType.gameStep)
        {
            while (gameFacade.IsCompleteInitialize == false)
                yield return 0;
        }
        for(int a=0;a<steps.Length;a++)
        {
            steps[a].gameFacade = gameFacade;
            steps[a].menuFacade = menuFacede;
            steps[a].finger = finger;
            steps[a].mask = mask;
            steps[a].Initailize();
        }
        // Later steps stay disabled until Update reaches them.
        steps[stepIndex].enabled = true;
    }

    void Update()
    {
        if(steps[stepIndex].IsComplete)
        {
            stepIndex++;
            // After the last step completes, stepIndex equals steps.Length, so the controller
            // disables itself before indexing past the array.
            if (stepIndex > steps.Length - 1)
            {
                enabled = false;
                return;
            }
            else
                steps[stepIndex].enabled = true;
        }
    }

    public void ScanStep()
    {
        List<TutorialStep> stepList = new List<TutorialStep>();
        int childCount = transform.childCount;
        int index = -1;
        TutorialStep temp = null;
        // Outer a is the wanted prefix and the inner loop scans every child, so steps come out
        // sorted by prefix: "01_Move" and "00_Intro" give [00_Intro, 01_Move]. A prefix that fails
        // to parse leaves index at 0, and prefixes of childCount or more are never collected.
        for (int a = 0; a < childCount; a++)
        {
            for (int i=0;i<childCount;i++)
            {
                temp = transform.GetChild(i).GetComponent<TutorialStep>();
                if(temp != null)
                {
                    int.TryParse(transform.GetChild(i).name.Substring(0, 2), out index);
                    if(index == a)
                    {
                        stepList.Add(temp);
                    }
                }
            }
        }
        for(int a=0;a<stepList.Count;a++)
        {
            // Renumbers to list positions, closing gaps: prefixes 00 and 02 become 00 and 01.
            ChangeStepName(stepList[a].gameObject, a);
        }
        steps = stepList.ToArray();
        stepList.Clear();
        stepList = null;
    }

    public void DeleteStepObject(int index)
    {
        List<TutorialStep> tmepList = new List<TutorialStep>();
        for (int a = 0; a < steps.Length; a++)
            tmepList.Add(steps[a]);
        // An out-of-range index leaves the array as it was.
        if (index < tmepList.Count)
        {
            tmepList.Remove(steps[index]);
            Destroy(steps[index].gameObject);
        }
        steps = tmepList.ToArray();
        if (steps.Length > 0)
            ChangeStepName(steps[steps.Length-1].gameObject, steps.Length - 1);
        tmepList.Clear();
        tmepList = null;
        ScanStep();
    }

    public void InsertStepObject(int insertIndex)
    {
        // The new child has no TutorialStep component, and steps is not updated, so ScanStep skips
        // it until one is added.
        GameObject step = new GameObject();
        step.transform.parent = transform;
        step.transform.localPosition = Vector3.zero;
        if (insertIndex > steps.Length)
        {
            ChangeStepName(step, steps.Length+1);
        }
        else
        {
            // With steps 00 to 03 and insertIndex 1, the new object becomes "02_NewStep" and steps
            // 2 and 3 become 03 and 04.
            ChangeStepName(step, insertIndex+1);
            for (int a = insertIndex+1; a < steps.Length; a++)
            {
                ChangeStepName(steps[a].gameObject, a+1);
            }
        }
    }

    /// <summary>
    /// A name with fewer than two '_' parts becomes "NN_NewStep". Otherwise only the second part is
    /// kept behind the new prefix: "3_Intro_Extra" with 5 becomes "05_Intro". Zero padding below 10
    /// matches the two characters ScanStep parses.
    /// </summary>
    private void ChangeStepName(GameObject step,int newIndex)
    {
        string[] strArray = step.name.Split('_');
        if(strArray.Length < 2)
        {
            if (newIndex < 10)
                step.name = "0" + newIndex + "_" + "NewStep";
            else
                step.name = newIndex + "_" + "NewStep";
        }
        else
        {
            if (newIndex < 10)
                strArray[0] = "0" + newIndex;
            else
                strArray[0] = "" + newIndex;
            step.name = strArray[0] + "_" + strArray[1];
        }
    }
}
