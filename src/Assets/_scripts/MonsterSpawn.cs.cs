/*
 * Runs one wave of spawn points and chains waves together. WaveStart or PreWaveStart starts the
 * matching coroutine on every unfinished child point. Points report back through
 * SpawnPointFinished. Once no children remain, it marks the wave done, sends its number to sibling
 * waves, and destroys the wave object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class MonsterSpawn : MonoBehaviour {
    public List<MonsterSpawnData> points = new List<MonsterSpawnData>();
    public int intPointNum;
    public int intOtherWaveID;
    public int intEnableGroupReason;
    public bool booSetBtn;
    public bool booSetEnabled;
    private bool bFinished = false;

    public bool Finished {
        get {
            return bFinished;
        }
    }

    /// <summary>
    /// For example, getNumber(120, 2) first becomes 1200, and 1200 / 10 = 120 gives "120".
    /// </summary>
    public static string getNumber(int number, int figure) {
        if(number % 10 == 0) {
            number *= 10;
        }
        return (number / Mathf.Pow(10, figure - 1)).ToString().Replace(".", string.Empty);
    }

    public IEnumerator SpawnPointFinished() {
        yield return new WaitForSeconds(0.5f);

        // The half-second wait lets a point destroyed in the same frame leave the hierarchy before
        // children are counted, because Destroy is deferred.
        if(this.transform.childCount <= 0) {
            MapData.Areas[StateControl.AreaNow].SendMessage("ConditionTrigger", SendMessageOptions.DontRequireReceiver);
            // ConditionTrigger is sent on every empty check, but siblings are notified only once.
            if(this.bFinished) {
                yield break;
            }
            this.bFinished = true;
            foreach (Transform otherwave in this.transform.parent) {
                // The wave number is the last two characters of this object's name, so a name
                // ending in "04" starts siblings whose intOtherWaveID is 4.
                otherwave.gameObject.SendMessage("WaveStartTrigger", int.Parse(this.gameObject.name.Substring(this.gameObject.name.Length - 2)), SendMessageOptions.DontRequireReceiver);
            }
            Destroy(this.gameObject);
        }
    }

    public void WaveStartTrigger(int num) {
        if(num == this.intOtherWaveID) {
            if(!this.bFinished) {
                this.WaveStart();
            }
        }
    }

    public void WaveStart() {
        if(this.points == null || this.points.Count == 0) {
            this.StartCoroutine(this.SpawnPointFinished());
        }
        for (int i = 0; i < this.points.Count; i++) {
            if(this.points[i] != null && !this.points[i].Finished) {
                this.StartCoroutine(this.points[i].StartSpawn(0));
            }
        }
    }

    public void PreWaveStart() {
        if(this.points == null || this.points.Count == 0) {
            this.StartCoroutine(this.SpawnPointFinished());
        }
        for (int i = 0; i < this.points.Count; i++) {
            if(this.points[i] != null && !this.points[i].Finished) {
                this.StartCoroutine(this.points[i].PreStartSpawn(0));
            }
        }
    }
}
