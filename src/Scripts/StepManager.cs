/*
 * Runs a list of steps as one skill stage. Awake fills the list from child Step components when it
 * is empty, finds the SkillManager on the parent if none is set, and links each step back to this
 * manager. Play starts one delayed coroutine per step. Each DetectIfAllDone call counts one
 * finished step, and a full count can move the SkillManager to the next stage or to its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class StepInfo
{
    public Step step;
    /// <summary>
    /// Extra delay added after the seconds of all earlier StepWaitForSeconds steps.
    /// </summary>
    public float waitForSeconds;
}

public class StepManager : MonoBehaviour
{
    // 阶段 (type 的值)
    public enum SRType
    {
        Go,
        Shot,
        Hit,
        End
    }

    [HideInInspector]
    public int type;
    [HideInInspector]
    public SkillManager skillManager;

    public bool autoChangeStepManager;
    public bool darkerAmbient;
    public bool lightenAmbient;

    public StepInfo[] stepInfos = new StepInfo[0];
    private List<bool> doneSteps = new List<bool>();

    void Awake()
    {
        if (stepInfos.Length == 0)
        {
            // GetComponentsInChildren also finds Steps on this object and skips inactive ones. The
            // order found decides how PlayStep adds up wait seconds.
            Step[] steps = GetComponentsInChildren<Step>();
            stepInfos = new StepInfo[steps.Length];
            for (int i = 0; i < steps.Length; ++i)
            {
                stepInfos[i] = new StepInfo();
                stepInfos[i].step = steps[i];
                stepInfos[i].waitForSeconds = 0.0f;
            }
        }
        if (!skillManager && transform.parent!=null)
            skillManager = transform.parent.GetComponent<SkillManager>();

        foreach (StepInfo stepInfo in stepInfos)
        {
            stepInfo.step.stepManager = this;
        }
    }

    void CheckCommandStepID()
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < stepInfos.Length; ++i)
        {
            // A duplicate id is warned about only when the first step with that id holds a command
            // id. stepID must not be null, because Hashtable keys cannot be null.
            string id = stepInfos[i].step.stepID;
            if (!hash.ContainsKey(id))
            {
                hash.Add(id, stepInfos[i].step);
            }
            else
            {
                Step step = hash[id] as Step;
                if (Step.IsCommandStepID(step.stepID))
                {
                    Debug.LogWarning("id: " + id + " >> stepID of " + stepInfos[i].step.name + " is same as " + step.gameObject.name, stepInfos[i].step.gameObject);
                }
            }
        }
    }

    public void Play()
    {
        if (darkerAmbient)
            DarkerAmbient(true);
        if (lightenAmbient)
            DarkerAmbient(false);
        if (stepInfos.Length > 0)
        {
            for (int i = 0; i < stepInfos.Length; ++i)
            {
                // All steps start at once; their order comes only from the delay each coroutine
                // computes.
                StartCoroutine("PlayStep", i);
            }
        }
        else 
        {
            if (autoChangeStepManager)
            {
                skillManager.Change();
            }
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
        foreach (StepInfo stepInfo in stepInfos)
        {
            stepInfo.step.Stop();
        }
    }

    public IEnumerator PlayStep(int stepInfoIdx)
    {
        if (stepInfoIdx > 0)
        {
            float waitForSecondsStep = 0.0f;
            // Only steps whose exact type is StepWaitForSeconds count toward the delay. For the
            // list A, wait 1.5, B, wait 2, C with C's own waitForSeconds 0.3, C starts after 1.5 +
            // 2 + 0.3 = 3.8 seconds.
            for(int i=0; i<stepInfoIdx; ++i)
            {
                if (stepInfos[i].step.GetType() == typeof(StepWaitForSeconds))
                {
                    StepWaitForSeconds wfs = stepInfos[i].step as StepWaitForSeconds;
                    waitForSecondsStep += wfs.seconds;
                }
            }
            yield return new WaitForSeconds(waitForSecondsStep);
        }
        yield return new WaitForSeconds(stepInfos[stepInfoIdx].waitForSeconds);
        stepInfos[stepInfoIdx].step.Play();
    }

    public IEnumerator PlayStep(StepInfo stepInfo)
    {
        yield return new WaitForSeconds(stepInfo.waitForSeconds);
        stepInfo.step.Play();
    }

    public void DetectIfAllDone()
    {
        // Calls made after the count is full are ignored until it is cleared. With three steps,
        // the third call fills the count, advances the stage if autoChangeStepManager is set, and
        // resets the count.
        if (doneSteps.Count < stepInfos.Length)
        {
            doneSteps.Add(true);
        }
        if (doneSteps.Count == stepInfos.Length)
        {
            if (autoChangeStepManager)
            {
                NextStep();
            }
            doneSteps.Clear();
        }
    }

    void NextStep()
    {
        if (type < SkillManager.typeLength)
            skillManager.Change();
        else
            skillManager.Ending();
    }

    public void Done()
    {
        doneSteps.Clear();
    }

    public void ResetValue()
    {
        StopAllCoroutines();
        foreach (StepInfo stepInfo in stepInfos)
            stepInfo.step.ResetValue();
        doneSteps.Clear();
    }

    private void DarkerAmbient(bool darker)
    {
        GameObject darkerGo = new GameObject("DarkerAmbientAnimate");
        DarkerAmbientAnimate darkAnimate = darkerGo.AddComponent<DarkerAmbientAnimate>();
        // Each call creates a new GameObject. The darker variant targets a 0.3 grey, and the
        // lighter one uses white for both colors.
        darkAnimate.seconds = 5.0f;
        darkAnimate.speed = 5.0f;
        if (darker)
        {
            darkAnimate.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
            darkAnimate.oColor = Color.white;
        }
        else
        {
            darkAnimate.color = Color.white;
            darkAnimate.oColor = Color.white;
        }
    }
}
