/*
 * Runs a skill as a chain of StepManager stages found on this object's direct children.
 * FindStepManagers collects them once, in child order, numbers each by its position and links it
 * back here. Play resets them all and starts stage 0, and each Change stops the playing stage and
 * starts the next one. Asking for a stage past the last calls Ending, which stops everything, puts
 * deparented objects back and destroys the skill unless a SkillReceiver with a non-null control is
 * attached.
 */
using UnityEngine;
using System.Collections.Generic;

// 技能的根: 按阶段 Go → Shot → Hit → End 播放子物体上的 StepManager
public class SkillManager : MonoBehaviour
{
    // 每个角色的技能数
    public const int Total_Skill_Num = 3;
    // 阶段数 (StepManager.SRType: Go, Shot, Hit, End)
    public static int typeLength = 4;

    [HideInInspector]
    public SkillReceiver receiver;
    // 步骤是否通知接收器
    public bool isReceiverUsed = true;
    // 正在播放的阶段, -1 = 没有
    [HideInInspector]
    public int currentType = -1;

    // 施放者的骨骼 (CharaControl.SetSkill 填入)
    public GameObject head;
    public GameObject leftHand;
    public GameObject rightHand;
    public GameObject bip01;

    // 目标 (SkillReceiver.PrePlay 或接收器填入)
    public GameObject monster;
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public GameObject[] monsters = new GameObject[0];

    private StepManager[] stepManagers;

    // 播放时脱离父物体的物体, 结束时接回原处
    private class DeparentInfo
    {
        public GameObject go;
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale;
    }
    private List<DeparentInfo> deparentList = new List<DeparentInfo>();

    void Awake()
    {
        FindStepManagers();
    }

    // 子物体上的 StepManager 依次为 Go, Shot, Hit, End
    private void FindStepManagers()
    {
        // The array is built only on the first call, so StepManager children added later are never
        // picked up; Play, Change and Stop call this, so they also work before Awake has run.
        if (stepManagers != null)
            return;

        receiver = GetComponent<SkillReceiver>();
        if (receiver == null)
            isReceiverUsed = false;

        List<StepManager> list = new List<StepManager>();
        foreach (Transform child in transform)
        {
            StepManager sm = child.GetComponent<StepManager>();
            if (sm != null)
            {
                // type counts only the children that carry a StepManager: children A (with one), B
                // (without) and C (with) give A type 0 and C type 1.
                sm.type = list.Count;
                sm.skillManager = this;
                list.Add(sm);
            }
        }
        stepManagers = list.ToArray();
    }

    // 从 Go 阶段开始播放
    public void Play()
    {
        FindStepManagers();
        foreach (StepManager sm in stepManagers)
            sm.ResetValue();
        // Set to -1 so that Change(0) does not stop a stage left over from an earlier run.
        currentType = -1;
        Change(0);
    }

    // 下一阶段
    public void Change()
    {
        if (currentType < 0)
            return;
        Change(currentType + 1);
    }

    // 跳到指定阶段, 超过最后阶段就结束
    public void Change(int type)
    {
        FindStepManagers();
        if (currentType >= 0 && currentType < stepManagers.Length)
            stepManagers[currentType].Stop();

        // With four stages, Change() from stage 3 asks for 4 and ends the skill; with no
        // StepManager children at all, Play ends it at once.
        if (type >= stepManagers.Length)
        {
            Ending();
            return;
        }

        currentType = type;
        stepManagers[type].Done();
        stepManagers[type].Play();
    }

    // 停止播放 (角色死亡或逃跑时收到 "Stop")
    public void Stop()
    {
        FindStepManagers();
        foreach (StepManager sm in stepManagers)
            sm.Stop();
        currentType = -1;
        Reparent();
    }

    // 播放完毕: 停止, 接回脱离的物体; 没有角色在用的技能 (一次性的复制品) 随之销毁
    public void Ending()
    {
        Stop();
        if (receiver == null || receiver.control == null)
            Destroy(gameObject);
    }

    /// <summary>
    /// Only the first record for an object is kept, so a second call made after the object was
    /// detached cannot overwrite its original parent.
    /// </summary>
    public void AddToDeparentList(GameObject go)
    {
        foreach (DeparentInfo info in deparentList)
        {
            if (info.go == go)
                return;
        }

        DeparentInfo newInfo = new DeparentInfo();
        newInfo.go = go;
        newInfo.parent = go.transform.parent;
        newInfo.localPosition = go.transform.localPosition;
        newInfo.localRotation = go.transform.localRotation;
        newInfo.localScale = go.transform.localScale;
        deparentList.Add(newInfo);
    }

    private void Reparent()
    {
        foreach (DeparentInfo info in deparentList)
        {
            if (info.go == null)
                continue;
            Transform t = info.go.transform;
            // The parent is restored first so that the local values are applied in the original
            // parent's space.
            t.parent = info.parent;
            t.localPosition = info.localPosition;
            t.localRotation = info.localRotation;
            t.localScale = info.localScale;
        }
    }
}
