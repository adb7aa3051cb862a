/*
 * Moves the camera and all characters along two iTween paths, found by this object's name plus a
 * suffix, and then returns control through StateControl.PlayerisSet. MoveNext starts one camera
 * coroutine and one coroutine per character. Each character reports to ChaMoveSet, which reports
 * once to MoveisSet after all characters arrive. MoveisSet ends story mode only after both the
 * camera and the group have reported.
 */
using UnityEngine;
using System.Collections;


public class PathNormal : PathDefault
{

    /// <summary>
    /// These suffixes are appended to the object name, and the leading space is part of the name
    /// looked up.
    /// </summary>
    public const string playerPathName = " PlayerPath";
    public const string cameraPathName = " CamerarPath";
    public float cameraSpeed = 5;
    public float charaSpeed = 5;

    void Start()
    {
    }

    void Update()
    {
    }

    public override void MoveNext()
    {
        for (int s = 0; s < ChaData.charaControls.Length; s++)
            ChaData.charaControls[s].ActionStory(true);

        Vector3[]path = iTweenPath.GetPath(name + cameraPathName);
        float pathLength = iTween.PathLength(path);
        // Dividing by the path length turns speed into path fraction per second, so cameraSpeed 5
        // on a 20-unit path takes 4 seconds.
        StartCoroutine(CameraMove(cameraSpeed/ pathLength, path));
        path = iTweenPath.GetPath(name + playerPathName);
        pathLength = iTween.PathLength(path);
        for (int s = 0; s < ChaData.charaControls.Length; s++)
            StartCoroutine(CharaMove(s,charaSpeed / pathLength, path));
        // Resetting here works after StartCoroutine because every coroutine first yields a wait,
        // so no report can arrive before the reset.
        chamoveSet = moveSet = 0;
    }

    IEnumerator CameraMove(float speed, Vector3[] cameraPath)
    {
        yield return new WaitForSeconds(0.1f);
        float percent = 0;
        while (percent < 1) {
            percent += Time.deltaTime * speed;
            iTween.PutOnPath(StateControl.CameraSpot.gameObject, cameraPath, percent);
            yield return new WaitForEndOfFrame();
        }

        MoveisSet();
    }

    IEnumerator CharaMove(int num,float speed, Vector3[] cameraPath)
    {
        // Character n starts about n × 0.25 seconds late, give or take 0.1 seconds.
        yield return new WaitForSeconds(num*0.25f + Random.Range(-0.1f, 0.1f));
        ChaData.charaControls[num].SendMessage("AnimationMove");
        float percent = 0;
        while (percent < 1)
        {
            percent += Time.deltaTime * speed;
            Vector3 tar = iTween.PointOnPath(cameraPath, percent);
            PlayerStartPosition.SetPlayerPosition(num, tar);
            yield return new WaitForEndOfFrame();
        }
        ChaData.charaControls[num].SendMessage("AnimationIdle");
        ChaMoveSet();
    }

    private int chamoveSet = 0;
    void ChaMoveSet()
    {
        chamoveSet++;
        if(chamoveSet >= ChaData.charaControls.Length)
        {
            MoveisSet();
            chamoveSet = 0;
        }
    }
    
    private int moveSet = 0;
    void MoveisSet()
    {
        moveSet++;
        if (moveSet >= 2)
        {
            for (int s = 0; s < ChaData.charaControls.Length; s++)
                ChaData.charaControls[s].ActionStory(false);
            StateControl.PlayerisSet(PlayerData.playerID);
            moveSet= 0;
        }
        
    }


    public override void DeletePath()
    {
        // DestroyImmediate removes the first match at once, so the second call finds another
        // iTweenPath.
        DestroyImmediate(GetComponent<iTweenPath>());
        DestroyImmediate(GetComponent<iTweenPath>());
        DestroyImmediate(this);
    }
}
