/*
 * A single spawn point in a wave. It asks MonsterCreator.creator to spawn monsters one at a time,
 * with num counting those already spawned up to intMonsterNum. When the count is reached, it calls
 * SpawnPointFinished on its parent wave and destroys itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class MonsterSpawnData : MonoBehaviour {
    public int intMonsterNum;
    public int intMonsterID;
    public int intMaxBorn;
    public float floRebornCDTime;
    public float floBornCDTime;
    public bool booBornEffect;
    public int intEffectID;
    public int intTarget;
    private bool bFinished = false;

    public bool Finished {
        get {
            return bFinished;
        }
    }

    public IEnumerator Spawn(int num) {
        if(num >= intMonsterNum) {
            this.transform.parent.SendMessage("SpawnPointFinished");
            this.bFinished = true;
            Destroy(this.gameObject);
            yield break;
        }
        // Waits floRebornCDTime before requesting the next monster, numbered num + 1.
        yield return new WaitForSeconds(floRebornCDTime);
        StartCoroutine(MonsterCreator.creator.MonsterSpawn(this, num + 1, true));
    }

    public IEnumerator StartSpawn(int num) {
        // A negative floBornCDTime marks a point that spawns in PreStartSpawn instead: right away,
        // with no wait, and with the last argument false.
        if(floBornCDTime < 0) {
            yield break;
        }
        if(num >= intMonsterNum) {
            this.transform.parent.SendMessage("SpawnPointFinished");
            Destroy(this.gameObject);
            yield break;
        }
        yield return new WaitForSeconds(floBornCDTime);

        StartCoroutine(MonsterCreator.creator.MonsterSpawn(this, num + 1, true));
    }

    public IEnumerator PreStartSpawn(int num) {
        if(floBornCDTime >= 0) {
            yield break;
        }
        if(num >= intMonsterNum) {
            yield break;
        }

        StartCoroutine(MonsterCreator.creator.MonsterSpawn(this, num + 1, false));
    }
}
