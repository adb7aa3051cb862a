/*
 * Moves the party through a teleport as a chain of coroutines started by MoveNext. The characters
 * walk to a ring around teleportSpotStart, the screen fades to black, the camera jumps to the next
 * area, and the characters are placed around teleportSpotEnd. The screen then fades back and they
 * walk to their start spots before StateControl.PlayerisSet. Move speeds are scaled to 4.5 in the
 * first step and restored in the last, so the CenterSpeed field carries the factors between
 * coroutines.
 */
using UnityEngine;
using System.Collections;


public class PathTeleport : PathDefault
{
    public float range = 1f;
    public Vector3 teleportSpotStart = new Vector3(0, 0, 0);
    public Vector3 teleportSpotEnd = new Vector3(1, 1, 1);

    void Start()
    {
    }

    void Update()
    {
    }

    public override void MoveNext()
    {
        StartCoroutine(MovetoTeleportSpot());
    }

    /// <summary>
    /// Holds each character's speed factor from MovetoTeleportSpot until MovePlaySpot divides it
    /// back out.
    /// </summary>
    float[] CenterSpeed;
    IEnumerator MovetoTeleportSpot()
    {
        CenterSpeed = new float[ChaData.charaControls.Length];
        float TarSpeed = 4.5f;
        for (int s = 0; s < ChaData.charaControls.Length; s++)
        {
            yield return new WaitForSeconds(Random.Range(0.05f, 0.2f));
            CenterSpeed[s] = TarSpeed / ChaData.charaControls[s].GAME_MSpd;
            ChaData.charaControls[s].GAME_MSpd *= CenterSpeed[s];
            // The yaw of 90 × (1 − s) spreads the characters around the spot: with range 1, s = 0
            // to 3 land at offsets (1,0,0), (0,0,1), (−1,0,0) and (0,0,−1).
            ChaData.charaControls[s].ActionMove(teleportSpotStart + Quaternion.Euler(0, 90 * (1 - s), 0) * Vector3.forward * range);
        }

        bool allset = false;
        do
        {
            yield return new WaitForEndOfFrame();
            allset = true;
            for (int s = 0; s < ChaData.charaControls.Length; s++)
                if (ChaData.charaControls[s].GetActionNow() > ActionControl.Act.Null)
                    allset = false;
        } while (!allset);

        yield return new WaitForSeconds(0.5f);
        StartCoroutine(MoveTeleportEffectIn());
    }

    IEnumerator MoveTeleportEffectIn()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(MoveTeleportCamera());
    }

    IEnumerator MoveTeleportCamera()
    {
        GUIBlackScreen.FadeTime = 0.5f;
        GUICamera.ShowGUI(GUICamera.WindowID.BlackScreen);

        // Waits past the 0.5-second fade so the camera jump happens behind a black screen.
        yield return new WaitForSeconds(0.75f);
        StateControl.CameraSpot.position = MapData.Areas[StateControl.AreaNow + 1].transform.position;
        StartCoroutine(MoveTeleportEffectOut());
    }

    IEnumerator MoveTeleportEffectOut()
    {
        for (int s = 0; s < ChaData.charaControls.Length; s++)
        {
            // Sets positions directly, so the characters appear at the end spot instead of walking
            // there.
            ChaData.charaControls[s].trans.position = teleportSpotEnd + Quaternion.Euler(0, 90 * (1 - s), 0) * Vector3.forward * range;
        }

        yield return new WaitForSeconds(0.25f);
        GUICamera.FadeOutBlack();
        yield return new WaitForSeconds(0.45f);
        StartCoroutine(MovePlaySpot());
    }

    IEnumerator MovePlaySpot()
    {
        for (int s = 0; s < ChaData.charaControls.Length; s++)
        {
            yield return new WaitForSeconds(Random.Range(0.05f, 0.2f));
            // Targets area AreaNow + 1, the same area the camera moved to.
            ChaData.charaControls[s].ActionMove(PlayerStartPosition.GetPlayerPosition(s, MapData.Areas[StateControl.AreaNow + 1].position));
        }

        bool allset = false;
        do
        {
            yield return new WaitForEndOfFrame();
            allset = true;
            for (int s = 0; s < ChaData.charaControls.Length; s++)
                if (ChaData.charaControls[s].GetActionNow() > ActionControl.Act.Null)
                    allset = false;
        } while (!allset);

        // Undoes the speed scaling from MovetoTeleportSpot.
        for (int s = 0; s < ChaData.charaControls.Length; s++)
            ChaData.charaControls[s].GAME_MSpd /= CenterSpeed[s];

        yield return new WaitForSeconds(0.5f);
        StateControl.PlayerisSet(PlayerData.playerID);
    }

    public override void DeletePath()
    {
        DestroyImmediate(this);
    }
}
