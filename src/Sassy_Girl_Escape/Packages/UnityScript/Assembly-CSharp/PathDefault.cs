/*
 * Base class for path components. In edit mode, Start attaches a CameraPreView. MoveNextDefault
 * walks every character to its start spot around this object, waits until all of them finish, and
 * then calls the subclass's MoveNext.
 */
using UnityEngine;
using System.Collections;


[ExecuteInEditMode]
public abstract class PathDefault : MonoBehaviour {

    public void MoveNextDefault()
    {
        StartCoroutine(MoveNextDefault(0));
    }
    IEnumerator MoveNextDefault(int dummy)
    {
        
        float[] CenterSpeed = new float[ChaData.charaControls.Length];
        float TarSpeed = 4.5f;
        for (int s = 0; s < ChaData.charaControls.Length; s++)
        {
            yield return new WaitForSeconds(Random.Range(0.0f, 0.15f));
            // Sets each character's move speed to 4.5 and keeps the factor so it can be undone; a
            // speed of 3 gives a factor of 1.5.
            CenterSpeed[s] = TarSpeed/ChaData.charaControls[s].GAME_MSpd;
            ChaData.charaControls[s].GAME_MSpd*= CenterSpeed[s];
            ChaData.charaControls[s].ActionMove(PlayerStartPosition.GetPlayerPosition(s, transform.position));
        }

        bool allset = false;
        do
        {
            yield return new WaitForEndOfFrame();
            // A busy character reports an action above Null, so this rechecks every frame until
            // none does.
            allset = true;
            for (int s = 0; s < ChaData.charaControls.Length; s++)
                if (ChaData.charaControls[s].GetActionNow() > ActionControl.Act.Null)
                    allset = false;
        } while (!allset);

        // Dividing by the stored factor restores the original speeds; for example, 4.5 / 1.5 gives
        // 3 again.
        for (int s = 0; s < ChaData.charaControls.Length; s++)
            ChaData.charaControls[s].GAME_MSpd /= CenterSpeed[s];

        yield return new WaitForSeconds(0.5f);
        MoveNext();
    }

    void Start () {

        if (!Application.isPlaying)
        {
            if (GetComponent<CameraPreView>() == null)
            {
                gameObject.AddComponent<CameraPreView>();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public abstract void MoveNext();
    public abstract void DeletePath();
}
