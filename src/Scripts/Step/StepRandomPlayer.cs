/*
 * Moves a target transform onto the position of one randomly chosen player from the skill manager.
 * Only assigned players among the four are candidates, and each has the same chance.
 */
using System.Collections;
using UnityEngine;
using System.Collections;

public class StepRandomPlayer : Step
{
    public Step stepTo_placeObject;
    public SkillManager skillManager;
    public Transform placeObject;
    [HideInInspector]
    public Vector3 value = Vector3.zero;

    public override void SolveCacheObject()
    {
        if (stepTo_placeObject && stepTo_placeObject.cacheObject)
            placeObject = stepTo_placeObject.cacheObject.transform;
    }

    public override IEnumerator DoOther()
    {
        yield return new WaitForSeconds(0.0f);
        Place();
    }

    public void Place()
    {
        if (!skillManager)
            return;
        ArrayList playerList = new ArrayList();
        if (skillManager.player1)
            playerList.Add(skillManager.player1.transform.position);
        if (skillManager.player2)
            playerList.Add(skillManager.player2.transform.position);
        if (skillManager.player3)
            playerList.Add(skillManager.player3.transform.position);
        if (skillManager.player4)
            playerList.Add(skillManager.player4.transform.position);

        // Random.Range with ints excludes the upper bound, so the index stays inside the list.
        // With no players it is 0, and the guard below skips placement.
        int playerIdx = Random.Range(0, playerList.Count);

        if (placeObject && playerList.Count > 0)
            placeObject.position = (Vector3)playerList[playerIdx];
    }
}
