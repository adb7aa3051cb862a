/*
 * Publishes one of the skill manager's references as this step's cacheObject, so other steps
 * linked through their stepTo fields can use that object. cacheItem picks the reference when
 * DoOther runs. SolveCacheObject is empty because this step reads from no other step.
 */
using UnityEngine;
using System.Collections;

public class StepSkillManagerCache : Step
{
    /// <summary>
    /// Unity stores this enum by its integer value, so inserting or reordering entries changes what
    /// saved inspector settings refer to.
    /// </summary>
    public enum CacheItem
    {
        none = 0,
        head,
        rightHand,
        leftHand,
        monster,
        player1,
        player2,
        player3,
        player4,
        bip01,
        selfControl,
    }

    public SkillManager skillManager;
    public CacheItem cacheItem = CacheItem.none;

    public override void SolveCacheObject()
    {
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        SetCacheItem();
    }

    public void SetCacheItem()
    {
        // Every choice except none reads skillManager, which must then be assigned.
        if (cacheItem == CacheItem.none)
        {
            cacheObject = null;
        }
        else if (cacheItem == CacheItem.head)
        {
            cacheObject = skillManager.head;
        }
        else if (cacheItem == CacheItem.rightHand)
        {
            cacheObject = skillManager.rightHand;
        }
        else if (cacheItem == CacheItem.leftHand)
        {
            cacheObject = skillManager.leftHand;
        }
        else if (cacheItem == CacheItem.monster)
        {
            cacheObject = skillManager.monster;
        }
        else if (cacheItem == CacheItem.player1)
        {
            cacheObject = skillManager.player1;
        }
        else if (cacheItem == CacheItem.player2)
        {
            cacheObject = skillManager.player2;
        }
        else if (cacheItem == CacheItem.player3)
        {
            cacheObject = skillManager.player3;
        }
        else if (cacheItem == CacheItem.player4)
        {
            cacheObject = skillManager.player4;
        }
        else if (cacheItem == CacheItem.bip01)
        {
            cacheObject = skillManager.bip01;
        }
        else if (cacheItem == CacheItem.selfControl)
        {
            // selfControl prefers the character GameObject of a SkillReceiver on the skill
            // manager's object, and falls back to the skill manager's own GameObject.
            if (skillManager.GetComponent<SkillReceiver>())
                cacheObject = skillManager.GetComponent<SkillReceiver>().control.gameObject;
            else
                cacheObject = skillManager.gameObject;
        }
    }
}
