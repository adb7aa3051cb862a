/*
 * Drives a stage's flow through static state shared across the game. setStart builds the area
 * table from the RootArea object, sets up the cameras and places the player. When an area ends,
 * PlayerisReadyGo stops everything, a wait lasts until the characters settle, and PlayerReadyGo
 * then either starts the next area in place through PlayerisSet and AreaStart or hands off to the
 * area's PathDefault. Stories attached to an area can pause this flow before it starts or after it
 * ends. The last area, or a forced clear, ends in PlayerisWin.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class StateControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; most other state is static, so every caller shares it
    /// and setStart must reset it for each stage.
    /// </summary>
    static StateControl instance;
    public static StateControl Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Index into MapData.Areas of the area in play; setStart sets it and only PlayerisSet advances
    /// it.
    /// </summary>
    public static int AreaNow = 0;
    public static float ClearCashBoost = 1.0f;
    public static int ClearCash;
	public static int ClearEXP = 0;
	
    public static Quaternion CameraAngle;
    public static Transform CameraSpot;
    public static FingerControl finger;

    public static int TreasureCount = 0;
    public static DropItem[] Treasures = new DropItem[20];

    public static bool tryPause;
    public static bool isPlaying;
	public static bool isChangingArea; 

    public static bool UseColdTimeHalf = false;

    /// <summary>
    /// Real time at setStart; PlayerisWin subtracts it, so a stage begun at 100 s and won at 340 s
    /// records 240 s.
    /// </summary>
    private static float PlayTime = 0.0f;
    
    private static bool isRetry = false;
    /// <summary>
    /// PlayerisReadyGo sets it and PlayerReadyGo reads it to end the stage early with a win.
    /// </summary>
    private static bool SetGameClear = false;

    /// <summary>
    /// Message name sent to Base when a wait coroutine finishes; it is read only at that moment, so
    /// a later WaitUntil call replaces the pending one.
    /// </summary>
    static string waitTrigger = string.Empty;

    void Awake()
    {
        // The main camera must have a parent, stored as CameraSpot, and a FingerControl, which
        // stays disabled until setStart enables it.
        StateControl.instance = this;
        CameraSpot = Camera.main.transform.parent;
        finger = Camera.main.GetComponent<FingerControl>();
        finger.enabled = false;
    }

    /// <summary>
    /// On a missing RootArea, or one without children, logs an error and returns before touching
    /// any state.
    /// </summary>
    public static void setStart(int startArea, int exp, bool isretry)
    {
        isRetry = isretry;

        GameObject RootArea = GameObject.FindGameObjectWithTag("RootArea");
        if (RootArea == null)
        {
            RootArea = GameObject.Find("RootArea");
        }

        if (!RootArea)
        {
            UnityEngine.Debug.LogError("ERROR: No Path Data");
            return;
        }

        Transform Area = RootArea.transform;

        if (Area.childCount <= 0)
        {
            UnityEngine.Debug.LogError("ERROR: No Path Point");
            return;
        }

        AreaNow = startArea;

        // Each child goes into slot GetAreaNum(name) - 1, so those numbers must cover 1 to the
        // child count with no repeats; every area starts inactive.
        MapData.Areas = new Transform[Area.childCount];
        for (int i = 0; i < Area.childCount; i++)
        {
            MapData.Areas[MapData.GetAreaNum(Area.GetChild(i).name) - 1] = Area.GetChild(i);
            MapData.Areas[MapData.GetAreaNum(Area.GetChild(i).name) - 1].gameObject.SetActive(false);
        }

        CameraAngle = Quaternion.Euler(CameraDefault.GetAngle());
        // Each camera under the main camera's parent becomes orthographic, takes CameraAngle and
        // sits 15 units back along its own forward, so it looks at the parent's origin.
        foreach (Transform CatchTarget in Camera.main.transform.parent)
        {
            Camera CameraSet = CatchTarget.GetComponent<Camera>();

            if (!CameraSet)
                continue;

            CameraSet.isOrthoGraphic = true;
            CameraSet.farClipPlane = 32f;
            CameraSet.orthographicSize = CameraDefault.GetDistance();
            CatchTarget.rotation = CameraAngle;
            CatchTarget.localPosition = CatchTarget.rotation * Vector3.forward * -15f;
        }

        // Only the start area is activated, and its children get PreSpawnEnemy without requiring a
        // receiver.
        CameraSpot.position = MapData.Areas[AreaNow].position;
        PlayerStartPosition.SetPlayerPosition(MapData.Areas[AreaNow].position);
        MapData.Areas[AreaNow].gameObject.SetActive(true);
        for (int i = 0; i < MapData.Areas[AreaNow].childCount; i++)
        {
            MapData.Areas[AreaNow].GetChild(i).SendMessage("PreSpawnEnemy", SendMessageOptions.DontRequireReceiver);
        }

        SkillReceiverDefault.ResetPlayingSkill();

        TreasureCount = 0;
        GUICamera.ShowGUI(1);
        PlayerStartPosition.BGMEnable(true);

        // isPlaying stays false until AreaStartAfterDialog runs.
        isChangingArea = isPlaying = tryPause = SetGameClear = false;
        ClearEXP = exp;
        
        SkillReceiverG.ReloadTimeNow = -1.0f;

        finger.enabled = true;

        PlayTime = Time.realtimeSinceStartup;

        Treasures = new DropItem[20];

        UseColdTimeHalf = false;
    }

    public static void ShakeCamera()
    {
        ShakeCamera(0.05f, 0.2f);
    }
    public static void ShakeCamera(float amount, float time)
    {
        ShakeCamera(amount, time, 0.0f);
    }
    /// <summary>
    /// Stops any running tween on CameraSpot and snaps it back to the area's position first, so
    /// repeated shakes do not drift; ignoretimescale keeps the shake going when the time scale is
    /// zero.
    /// </summary>
    public static void ShakeCamera(float amount, float time, float delay)
    {
        iTween.Stop(CameraSpot.gameObject);
        CameraSpot.position = MapData.Areas[AreaNow].position;
        iTween.ShakePosition(CameraSpot.gameObject, iTween.Hash(
            "amount", Vector3.one * amount, "time", time, "delay", delay,
            "ignoretimescale", true));
    }

    public static void PlayerisSet(int ID)
    {
        Destroy(MapData.Areas[AreaNow].gameObject);
        AreaNow++;
        AreaStart();
    }

    /// <summary>
    /// An area with a StoryStartManager hands control to it; otherwise a retry calls ShowGUI(7) and
    /// a normal start runs AreaStartAfterDialog at once. Clearing isRetry afterwards limits the
    /// retry branch to the first area.
    /// </summary>
    public static void AreaStart()
    {
        isChangingArea = false;

        AreaWall.AreaWallEnable(true);

        StoryStartManager storys = MapData.Areas[AreaNow].GetComponent<StoryStartManager>();
        if (storys != null)
        {
            storys.StoryStart();
        }
        else if(isRetry)
        {
            GUICamera.ShowGUI(7);
        }
        else
        {
            AreaStartAfterDialog();
        }

        isRetry = false;
    }

    /// <summary>
    /// The area and each of its direct children get AreaStart, every character's AI and colliders
    /// come back, and each child of ChaRoot[5] gets Go true.
    /// </summary>
    public static void AreaStartAfterDialog()
    {
        finger.SetPCsControllable(true);
        MapData.Areas[AreaNow].SendMessage("AreaStart", SendMessageOptions.DontRequireReceiver);

        foreach (Transform Area in MapData.Areas[AreaNow])
            Area.SendMessage("AreaStart", SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            ChaData.charaControls[i].AI.Go(true);
            ChaData.charaControls[i].SetAllCollider(true);
        }

        for (int i = 0; i < ChaData.ChaRoot[5].childCount; i++)
        {
            // This SendMessage requires a receiver, so Unity logs an error for a child without a
            // Go method.
            ChaData.ChaRoot[5].GetChild(i).SendMessage("Go", true);
        }

        // HealChasNum and HealChasTarget are read as pairs by index; a negative entry on either
        // side skips that pair.
        for (int i = 0; i < ChaData.HealChasNum.Length; i++ )
        {
            if (ChaData.HealChasNum[i] >= 0 && ChaData.HealChasTarget[i] >= 0)
            {
                ChaData.charaControls[ChaData.HealChasNum[i]].ActionAttack(ChaData.charaControls[ChaData.HealChasTarget[i]]);
            }
        }

        isPlaying = true;
    }

    public static void PlayerisReadyGo(int ID)
    {
        PlayerisReadyGo(ID, false);
    }

    /// <summary>
    /// The reverse of AreaStartAfterDialog: stops AI, colliders and targets, deselects the children
    /// of ChaRoot[4] and sends Go false to the children of ChaRoot[5].
    /// </summary>
    public static void PlayerisReadyGo(int ID, bool setGameClear)
    {    
        isPlaying = false;

        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            ChaData.charaControls[i].AI.Go(false);
            ChaData.charaControls[i].SetAllCollider(false);
            ChaData.charaControls[i].actionTarget = null;
        }

        foreach (Transform enm in ChaData.ChaRoot[4])
        {
            enm.SendMessage("SetSelected", -1, SendMessageOptions.DontRequireReceiver);
        }

        foreach (Transform enm in ChaData.ChaRoot[5])
        {
            enm.SendMessage("Go", false);
        }

        SetGameClear = setGameClear;

        Resources.UnloadUnusedAssets();
        finger.SelectAll(-1);

        finger.SetPCsControllable(false);
        // When Ver_HeroRevive is set, WaitReviveToEnd waits for the revive and then runs
        // PlayerisReadyGoRemainProcess, which takes the same story-or-wait branch as the else
        // path.
        if (VersionControl.Ver_HeroRevive)
        {
            Camera.main.SendMessage("WaitReviveToEnd");
        }
        else
        {
            StoryEndManager storye = MapData.Areas[AreaNow].GetComponent<StoryEndManager>();
            if (storye != null)
            {
                storye.StoryStart();
            }
            else
            {
                WaitUntilPCsIdleOrMove(Camera.main.gameObject, "PlayerReadyGo");
            }
        }
    }

    public static void PlayerisReadyGoRemainProcess()
    {
        StoryEndManager storye = MapData.Areas[AreaNow].GetComponent<StoryEndManager>();
        if (storye != null)
        {
            storye.StoryStart();
        }
        else
        {
            WaitUntilPCsIdleOrMove(Camera.main.gameObject, "PlayerReadyGo");
        }
    }

    /// <summary>
    /// Ends the area transition: the stage is won on the last area or after a forced clear, and
    /// otherwise the next area is opened.
    /// </summary>
    public void PlayerReadyGo()
    {
        PlayerReadyGo(PlayerData.playerID);
    }
    public void PlayerReadyGo(int ID)
    {
		isChangingArea = true;
		
        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            ChaData.charaControls[i].ActionStory(false);
        }

        // Failing this check guarantees that AreaNow + 1 is a valid index below.
        if (AreaNow >= MapData.Areas.Length - 1 || SetGameClear)
        {
            PlayerisWin(ID);
        }
        else
        {
            // Outside a test scene, the children of ChaRoot[5] and ChaRoot[4] are destroyed after
            // 3 and 2 seconds.
            if (!StartGame.isTestScene)
            {
                for (int i = 0; i < ChaData.ChaRoot[5].childCount; i++)
                {
                    Destroy(ChaData.ChaRoot[5].GetChild(i).gameObject, 3f);
                }

                for (int i = 0; i < ChaData.ChaRoot[4].childCount; i++)
                {
                    Destroy(ChaData.ChaRoot[4].GetChild(i).gameObject, 2f);
                }
            }

            MapData.Areas[AreaNow + 1].gameObject.SetActive(true);
            for (int i = 0; i < MapData.Areas[AreaNow + 1].childCount; i++)
            {
                MapData.Areas[AreaNow + 1].GetChild(i).SendMessage("PreSpawnEnemy", SendMessageOptions.DontRequireReceiver);
            }

            // sqrMagnitude under 1 means the next area lies within one unit, so it starts in place
            // through PlayerisSet; areas farther away go through PlayerisStartGo.
            if ((MapData.Areas[AreaNow + 1].position - MapData.Areas[AreaNow].position).sqrMagnitude < 1.0f)
            {
                PlayerisSet(ID);
            }
            else
            {
                PlayerisStartGo(ID);
            }
        }
    }

    public static void PlayerisStartGo(int ID)
    {
        // Lowers the walls and lets the current area's PathDefault, which must exist, move on.
        AreaWall.AreaWallEnable(false);
        MapData.Areas[AreaNow].GetComponent<PathDefault>().MoveNextDefault();
    }

    public static void PlayerisWin(int ID)
    {
        AchievementManager.passedStageTime = Time.realtimeSinceStartup - PlayTime;
        AchievementManager.isWin = true;

        PlayerData.SetPassedMap();

        GUICamera.ShowGUI(5);
        finger.SetPCsControllable(false);
    }

    /// <summary>
    /// Stores -1 as the stage time instead of an elapsed time.
    /// </summary>
    public static void PlayerisLose(int ID)
    {
        AchievementManager.passedStageTime = -1.0f;

        GUICamera.ShowGUIOnly(6);
        finger.SetPCsControllable(false);
    }

    /// <summary>
    /// Both helpers store the trigger and ask the main camera to run the matching wait with Base.
    /// </summary>
    public static void WaitUntilPCsIdle(GameObject Base, string Trigger)
    {
        waitTrigger = Trigger;
        Camera.main.SendMessage("waitUntilPCsIdle", Base);
    }

    public static void WaitUntilPCsIdleOrMove(GameObject Base, string Trigger)
    {
        waitTrigger = Trigger;
        Camera.main.SendMessage("waitUntilPCsIdleOrMove", Base);
    }

    /// <summary>
    /// Checks every character at the end of each frame until none reports an action above 0, waits
    /// 0.1 s more, then sends waitTrigger to Base.
    /// </summary>
    public IEnumerator waitUntilPCsIdle(GameObject Base)
    {
        bool allset = false;
        do
        {
            yield return new WaitForEndOfFrame();
            allset = true;
            for (int i = 0; i < ChaData.charaControls.Length; i++)
            {
                if (ChaData.charaControls[i].GetActionNow() > 0)
                {
                    allset = false;
                }
            }
        }
        while (!allset);

        yield return new WaitForSeconds(0.1f);

        Base.SendMessage(waitTrigger);
    }

    /// <summary>
    /// Same loop, but actions 0 and 2 both count as settled, and any other value keeps it waiting.
    /// </summary>
    public IEnumerator waitUntilPCsIdleOrMove(GameObject Base)
    {
        bool allset = false;
        do
        {
            yield return new WaitForEndOfFrame();
            allset = true;
            for (int i = 0; i < ChaData.charaControls.Length; i++)
            {
                if (ChaData.charaControls[i].GetActionNow() != 0 
                    && ChaData.charaControls[i].GetActionNow() != 2)
                {
                    allset = false;
                }
            }
        }
        while (!allset);

        yield return new WaitForSeconds(0.1f);

        Base.SendMessage(waitTrigger);
    }

    /// <summary>
    /// Nulls each slot before dropping the arrays; ChaData.tempEnemyList must already exist, since
    /// it is cleared rather than replaced.
    /// </summary>
    public static void ClearStaticData()
    {
        if (ChaData.charaControls != null)
        {
            for (int i = 0; i < ChaData.charaControls.Length; i++)
            {
                ChaData.charaControls[i] = null;
            }
            ChaData.charaControls = null;
        }
        ChaData.ChaRoot = null;
        ChaData.tempEnemyList.Clear();

        if (MapData.Areas != null)
        {
            for (int i = 0; i < MapData.Areas.Length; i++)
            {
                MapData.Areas[i] = null;
            }
            MapData.Areas = null;
        }
    }

    public static void SetTryPause(bool pause)
    {
        finger.enabled = !pause;
        tryPause = pause;
    }

    public static void CleanEnemysWhenClear(bool isWin)
    {
        if (isWin)
        {
            isPlaying = false;
        }

        Transform destroyTarget = null;
        // Each pass takes child 0 and unparents it, which shrinks childCount; without the unparent
        // the loop would not end.
        while (ChaData.ChaRoot[4].childCount > 0)
        {
            destroyTarget = ChaData.ChaRoot[4].GetChild(0);
            destroyTarget.SendMessage("ActionDead", true, SendMessageOptions.DontRequireReceiver);
            destroyTarget.parent = null;
        }

        // The break means only the first child named Wave Group is emptied.
        foreach (Transform Area in MapData.Areas[AreaNow])
        {
            if (Area.name.Equals("Wave Group"))
            {
                foreach (Transform Wave in Area)
                {
                    Destroy(Wave.gameObject);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Polls once per frame while CharaControl.isWaitForRevive is set, then resumes the area-end
    /// flow.
    /// </summary>
    public IEnumerator WaitReviveToEnd()
    {
        while (CharaControl.isWaitForRevive)
        {
            yield return null;
        }

        PlayerisReadyGoRemainProcess();
    }

    /// <summary>
    /// Halves every character's non-null skill ReloadTime and ReloadTimeNow, so 30 becomes 15;
    /// UseColdTimeHalf blocks a second halving until setStart resets it.
    /// </summary>
    public static void setPlayerSkillColdTime()
    {
        if (!UseColdTimeHalf)
        {
            for (int i = 0; i < ChaData.charaControls.Length; i++)
            {
                for (int j = 0; j < ChaData.charaControls[i].Skills.Length; j ++)
                {
                    if (ChaData.charaControls[i].Skills[j] != null)
                    {
                        ChaData.charaControls[i].Skills[j].ReloadTime = ChaData.charaControls[i].Skills[j].ReloadTime / 2.0f;
                        ChaData.charaControls[i].Skills[j].ReloadTimeNow = ChaData.charaControls[i].Skills[j].ReloadTimeNow / 2.0f;
                    }
                }
            }
            UseColdTimeHalf = true;
        }
    }

    /// <summary>
    /// Clears the statics so that destroyed scene objects do not stay reachable through them.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
        ButtonTrigger.ButtonNow = null;
        CameraSpot = null;
        finger = null;
        Treasures = null;
        ClearStaticData();
    }
}
