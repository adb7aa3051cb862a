/*
 * Runs the victory sequence after an area is cleared: characters celebrate, walk to fixed slots,
 * then per-slot EXP bars fill, money is paid out and treasure drops are revealed one by one.
 * Action starts two coroutines, the music fade and MoveToExpPositionStart, and the rest follows in
 * a chain. MoveToExpPositionStart calls CountExp, which launches CountExpPer for each team slot.
 * Each CountExpPer ends by calling CountExpSet, and the last one to finish starts GameClearSet and
 * then ItemPageStart. The per-slot counts share the isChangeClass flag so that only one
 * class-change effect plays at a time.
 */
using UnityEngine;
using System.Collections;

public class GUIGameClear : GUIDefault
{
    public GameObject ReturnButton;
    public GameObject EXPPage;
    public GameObject TombStone;
    public GameObject ItemPage;
    public Animation recordAnimation;
    public SpriteText MoneyTotal;
    public SpriteText MoneyAdd;
    public GameObject MoneyIcon;
    public Transform MoneyIconDefault;
    public Renderer ItemIcon;
    /// <summary>
    /// How many per-slot EXP counts have finished; CountExpSet compares it with the slot count to
    /// know when all are done.
    /// </summary>
    private int EXPSetCount;
    const float AddMoneyTime = 1.0f;
    /// <summary>
    /// Standing spot for each team slot, as an offset from the current area's position; used for
    /// walking targets, tombstones and level-up effects.
    /// </summary>
    public Vector3[] PCPosition = new Vector3[4];
    public Renderer[] Treasures = new Renderer[16];
    /// <summary>
    /// Filled in order by AddItem, one slot per dropped equipment item; must be at least as long as
    /// Treasures because Action hides both arrays by Treasures' index.
    /// </summary>
    public Renderer[] ItemSlots = new Renderer[16];
    public GameObject[] Record = new GameObject[2];
    /// <summary>
    /// When false, the money and item fly-in animations are skipped, but money and items are still
    /// granted.
    /// </summary>
    bool ShowTreasureAdd = true;
    /// <summary>
    /// Shared lock between concurrent CountExpPer runs; a slot waits while it is true before
    /// playing its class change.
    /// </summary>
    private bool isChangeClass = false;

    public SpriteText[] PCLV;   //pc lv
    public ClearEXPBar[] Bars = new ClearEXPBar[4];  //pc bar
    /// <summary>
    /// Seconds a full bar takes to fill in CountEXP, and the minimum gap CountExpPer keeps after
    /// the last level-up before reporting done.
    /// </summary>
    public float CountTimeperBar = 2.5f;



    public override void Action(CharaControl data)
    {
        isChangeClass = false;
        MapData.Areas[StateControl.AreaNow].gameObject.SetActive(false);
        GUICamera.DisableGUI(1);
        ReturnButton.SetActive(false);
        // Everything on both result pages starts hidden; the later coroutines reveal parts as they
        // run.
        for (int i = 0; i < PCLV.Length; i++)
        {
            PCLV[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Bars.Length; i++)
        {
            Bars[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Treasures.Length; i++)
        {
            Treasures[i].gameObject.SetActive(false);
            ItemSlots[i].gameObject.SetActive(false);
        }
        Record[0].SetActive(false);
        Record[1].SetActive(false);
        EXPPage.SetActive(false);
		ItemPage.SetActive(false);
        StartCoroutine(FadeBGM());
        StartCoroutine(MoveToExpPositionStart());
    }

    IEnumerator FadeBGM()
    {
        // Volume drops linearly from 1 to 0 in about 0.3 seconds; it is then forced to exactly 0
        // because the last step can go below zero.
        float vol = 1f;
        while (vol > 0)
        {
            vol -= Time.deltaTime / 0.3f;
            PlayerStartPosition.SetBGMVolume(vol);
            yield return new WaitForEndOfFrame();
        }
        PlayerStartPosition.SetBGMVolume(0);
        if (SystemData.isSoundEnable)
        {
            audio.Play();
        }
    }

    IEnumerator MoveToExpPositionStart()
    {
        // Stop every character's AI first, so none moves on its own while the scripted walk runs.
        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            ChaData.charaControls[i].AI.Go(false);
        }
        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            // A random 0.1 to 0.4 second gap between characters staggers the win poses.
            yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));
            // Looking at a point one unit toward negative Z turns the character to face that
            // direction.
            ChaData.charaControls[i].trans.LookAt(ChaData.charaControls[i].trans.position - Vector3.forward);
            ChaData.charaControls[i].SendMessage("ActionWhenWin", SendMessageOptions.DontRequireReceiver);
            ChaData.charaControls[i].SendMessage("AnimationWin");
        }
        yield return new WaitForSeconds(2.3f);
        float[] CenterSpeed = new float[ChaData.charaControls.Length];
        float TarSpeed = 4.5f;
        // Temporarily scales each move speed so every character walks at 4.5; e.g. a speed of 3
        // gets factor 1.5, giving 4.5. The factor is kept so it can be divided back out later.
        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            CenterSpeed[i] = TarSpeed / ChaData.charaControls[i].GAME_MSpd;
            ChaData.charaControls[i].GAME_MSpd *= (CenterSpeed[i]);
        }
        // A slot index of 0 or more points into charaControls and that character walks to the
        // slot; a negative index drops a tombstone at the slot instead.
        for (int i = 0; i < ChaData.ControlsPreNum.Length; i++)
        {
            if (ChaData.ControlsPreNum[i] >= 0)
            {
                ChaData.charaControls[ChaData.ControlsPreNum[i]].ActionMove(PCPosition[i] + MapData.Areas[StateControl.AreaNow].position);
            }
            else
            {
                Instantiate(TombStone, PCPosition[i] + MapData.Areas[StateControl.AreaNow].position, Quaternion.identity);
            }
        }
        // Poll each frame until no character reports an action above zero, i.e. all walks have
        // finished.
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
        yield return new WaitForSeconds(0.5f);
        // Undo the speed scaling and turn everyone to face negative Z again.
        for (int i = 0; i < ChaData.charaControls.Length; i++)
        {
            ChaData.charaControls[i].GAME_MSpd /= (CenterSpeed[i]);
            ChaData.charaControls[i].trans.LookAt(ChaData.charaControls[i].trans.position - Vector3.forward);
        }
        MapData.Areas[StateControl.AreaNow].parent.SendMessage("PlayerIsWin", 3, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        CountExp();
    }

    void CountExp()
    {
        // Reset the completion count before any per-slot count can report back.
        EXPSetCount = 0;
        EXPPage.SetActive(true);
        for (int i = 0; i < ChaData.ControlsPreNum.Length; i++)
        {
            // Each slot's count runs through its own CountExpPer, which reports back through
            // CountExpSet when done.
            SendMessage("CountExpPer", i);
        }
    }

    void CountExpSet()
    {
        EXPSetCount++;
        // The equality check fires exactly once, on the last report.
        if (EXPSetCount == ChaData.ControlsPreNum.Length)
            StartCoroutine(GameClearSet());
    }

    IEnumerator GameClearSet()
    {
        // ClearEXP is zeroed only here, after every CountExpPer has already read it.
        StateControl.ClearEXP = 0;
        StateControl.AreaNow = 0;
        // Clear cash is boosted and truncated to int; e.g. 100 with a boost of 0.5 adds 150.
        PlayerData.money += (int)(StateControl.ClearCash * (StateControl.ClearCashBoost + 1));
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(ItemPageStart());
    }
    IEnumerator ItemPageStart()
    {
        for (int i = 0; i < PCLV.Length; i++)
        {
            PCLV[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Bars.Length; i++)
        {
            Bars[i].gameObject.SetActive(false);
        }

        EXPPage.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        ItemPage.SetActive(true);
        // The total already includes the clear cash added in GameClearSet.
        MoneyTotal.Text = PlayerData.money + "";
        yield return new WaitForSeconds(0.3f);
        Shader tempShader = Shader.Find("Unlit/Transparent");
        // Reveal each treasure icon 0.2 seconds apart.
        for (int i = 0; i < StateControl.TreasureCount; i++)
        {
            Treasures[i].gameObject.SetActive(true);
            Treasures[i].material.shader = tempShader;
            Treasures[i].material.mainTexture = GetIcon.GetTreasureIcon(StateControl.Treasures[i].iconID);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.5f);

        int itemCount = 0;
        // Second pass: each treasure swaps to the icon one ID higher, then pays out. A null drop
        // keeps the swapped icon but gives nothing. itemCount advances only for equipment, so item
        // slots fill with no gaps.
        for (int i = 0; i < StateControl.TreasureCount; i++)
        {
            DropItemData item = StateControl.Treasures[i].get_Treasure();
            Treasures[i].material.mainTexture = GetIcon.GetTreasureIcon(StateControl.Treasures[i].iconID + 1);
            if (item == null)
                continue;
            // An equipID of 0 marks a money drop. Each payout is yielded, so drops resolve one
            // after another.
            if (item.equipID == 0)
                yield return StartCoroutine(AddMoney(item, i));
            else
            {
                yield return StartCoroutine(AddItem(item, i, itemCount));
                itemCount++;
            }
        }
        if (ChaData.ControlsPreNum.Length == ChaData.charaControls.Length)
            Record[1].SetActive(true);
        else
            Record[0].SetActive(true);
        recordAnimation.Play();
        if (SystemData.isSoundEnable)
        {
            recordAnimation.gameObject.audio.Play();
        }
        iTween.ShakePosition(GUICamera.getGuiCamera().gameObject, Vector3.one * 0.8f, 0.1f);
        yield return new WaitForSeconds(0.5f);
        ReturnButton.SetActive(true);
    }

    public IEnumerator AddMoney(DropItemData item, int start)
    {
        // Payout is rounded after the boost; e.g. a random amount of 40 with a boost of 0.5 gives
        // 60.
        int moneyGet = Mathf.RoundToInt(item.GetRandAmount() * (StateControl.ClearCashBoost + 1));
        Debug.Log("check get money: " + moneyGet + " check ClearCashBoost: " + StateControl.ClearCashBoost);
        // Target total is computed once up front and committed at the end, whether or not the
        // animation runs.
        int final = PlayerData.money + moneyGet;
        if (ShowTreasureAdd)
        {
            MoneyIcon.transform.localScale = Vector3.one;
            MoneyIcon.transform.position = Treasures[start].gameObject.transform.position + Vector3.forward;
            iTween.MoveTo(MoneyIcon, MoneyIconDefault.position, 1.2f);
            iTween.ScaleTo(MoneyIcon, MoneyIconDefault.localScale, 0.9f);
            yield return new WaitForSeconds(0.5f);
            MoneyAdd.Text = "+ " + moneyGet;
            MoneyAdd.renderer.material.color = Color.white;
            MoneyAdd.transform.position = MoneyTotal.transform.position + Vector3.up * 2;
            // The "+ n" label starts two units above the total and slides down onto it while
            // fading to transparent over one second.
            iTween.MoveAdd(MoneyAdd.gameObject, Vector3.up * -2, 1f);
            iTween.ColorTo(MoneyAdd.gameObject, iTween.Hash("a", 0f, "time", 1f));
            EffectManager.Show(39, MoneyIconDefault.position);
            // The displayed count climbs at moneyGet per AddMoneyTime and rises at least 1 per
            // frame, so the loop ends even with tiny frame times. The shown value can pass final
            // on the last frame; the line after the loop corrects it.
            float AddperS = moneyGet / AddMoneyTime;
            int moneyshow = PlayerData.money;
            if (SystemData.isSoundEnable)
            {
                MoneyTotal.audio.Play();
            }
            while (moneyshow < final)
            {
                moneyshow += Mathf.Max((int)(AddperS * Time.deltaTime), 1);
                MoneyTotal.Text = moneyshow + "";
                yield return new WaitForEndOfFrame();
            }
        }
        PlayerData.money = final;
        MoneyTotal.Text = PlayerData.money + "";
    }

    public IEnumerator AddItem(DropItemData item, int start, int itemCount)
    {
        Texture icon = GetIcon.GetEquipIcon((int)EquipmentTable.get_Equip(item.equipID).iconID);
        if (ShowTreasureAdd)
        {
            ItemIcon.gameObject.SetActive(true);
            ItemIcon.material.mainTexture = icon;
            ItemIcon.gameObject.transform.position = Treasures[start].gameObject.transform.position + Vector3.forward;
            // The icon flies for 2.0 seconds and the wait is 2.1, so it arrives before it is
            // hidden.
            iTween.MoveTo(ItemIcon.gameObject, ItemSlots[itemCount].gameObject.transform.position + Vector3.forward * 0.5f, 2.0f);
            yield return new WaitForSeconds(2.1f);
            ItemIcon.gameObject.SetActive(false);
        }
        // The item goes to the bag and its slot lights up even when the animation is skipped.
        PlayerData.AddItemToBagInGame(item.equipID);
        ItemSlots[itemCount].gameObject.SetActive(true);
        ItemSlots[itemCount].material.mainTexture = icon;
    }

    public IEnumerator CountExpPer(int num)
    {
        int EXP = 0;
        // The team slot number picks the PC record; the bar starts at its current fraction of the
        // next level's threshold.
        PC tar = PlayerData.PCList[PlayerData.team[num]];
        PCLV[num].gameObject.SetActive(true);
        PCLV[num].Text = tar.Level + "";
        Bars[num].gameObject.SetActive(true);
        Bars[num].SetBar(tar.EXPNow / ((float)EXPLists.NextEXP[tar.Level]));

        
        // Each slot gets an equal share of ClearEXP: a dead slot (negative index) gets 0.8 of the
        // share, a live one gets the share times (EXPBoost + 1). E.g. 1000 EXP over 4 slots with a
        // boost of 0.5 gives 375; a dead slot gets 200.
        if (ChaData.ControlsPreNum[num] < 0)
        {
            EXP = (int)(StateControl.ClearEXP / ChaData.ControlsPreNum.Length * 0.8f);
        }
        else
        {
            EXP = (int)(StateControl.ClearEXP / ChaData.ControlsPreNum.Length * (ChaData.charaControls[ChaData.ControlsPreNum[num]].EXPBoost + 1));
        }
        if (GMCommand.GMCommandEnabled)
        {
            GUINum.DrawNum("+ " + EXP, PCLV[num].transform.position + Vector3.forward * -1 + Vector3.up * -2, PCLV[num].transform.rotation, 0.1f, 3, Color.blue);
        }

        float PreTime = 0;
        // A random delay of up to 0.8 seconds staggers the bars.
        yield return new WaitForSeconds(Random.Range(0f, 0.8f));
        // While the gain passes the current threshold and below max level: fill the bar to the
        // top, spend the remainder and level up. E.g. EXPNow 80, threshold 100, gain 50: fill 20,
        // 30 left, new level at EXPNow 0. The strict comparison means landing exactly on the
        // threshold does not level up.
        while (tar.EXPNow + EXP > EXPLists.NextEXP[tar.Level] && tar.Level < PC.MaxLevel)
        {
            yield return StartCoroutine(CountEXP(Bars[num], tar.EXPNow, EXPLists.NextEXP[tar.Level] - tar.EXPNow, EXPLists.NextEXP[tar.Level]));
            EXP -= (EXPLists.NextEXP[tar.Level] - tar.EXPNow);
            tar.EXPNow = 0;
            tar.Level++;
            PCLV[num].Text = tar.Level + "";
            if (ChaData.ControlsPreNum[num] >= 0)
            {
                int change = NeedClassChange(ChaData.charaControls[ChaData.ControlsPreNum[num]], tar.Level);
                if (change >= 0)
                {
                    // Wait for any other slot's class change to finish before claiming the lock.
                    while (isChangeClass)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    isChangeClass = true;
                    EffectManager.Show(6, PCPosition[num] + MapData.Areas[StateControl.AreaNow].position);
                    // Slow motion for the class-change burst: WaitForSeconds counts scaled time,
                    // so 0.2 at timeScale 0.2 lasts about one real second.
                    Time.timeScale = 0.2f;
                    yield return new WaitForSeconds(0.2f);
                    Time.timeScale = 1;
                    ClassChange(ChaData.charaControls[ChaData.ControlsPreNum[num]], change);
                    yield return new WaitForSeconds(0.7f);
                    isChangeClass = false;

                }
                else
                {
                    EffectManager.Show(5, PCPosition[num] + MapData.Areas[StateControl.AreaNow].position);
                }
                ChaData.charaControls[ChaData.ControlsPreNum[num]].SendMessage("AnimationLevelUp");
            }
            else
            {
                EffectManager.Show(5, PCPosition[num] + MapData.Areas[StateControl.AreaNow].position);
            }
            PreTime = Time.time;
        }
        // At max level EXPNow is pinned to that level's threshold and the bar shows full; any EXP
        // left over is dropped.
        if (tar.Level == PC.MaxLevel)
        {
            tar.EXPNow = EXPLists.NextEXP[tar.Level];
            yield return StartCoroutine(CountEXP(Bars[num], tar.EXPNow, 0, EXPLists.NextEXP[tar.Level]));
        }
        else
        {
            yield return StartCoroutine(CountEXP(Bars[num], tar.EXPNow, EXP, EXPLists.NextEXP[tar.Level]));
            tar.EXPNow += EXP;
        }

        // Keeps at least CountTimeperBar seconds after the last level-up before reporting. With no
        // level-up PreTime stays 0, so normally no wait happens.
        if (Time.time < PreTime + CountTimeperBar)
            yield return new WaitForSeconds(PreTime + CountTimeperBar - Time.time);
        CountExpSet();
    }

    public int NeedClassChange(PCControl control, int Level)
    {
        // Only the first two class-change levels are checked; returns the index of the first
        // match, or -1.
        for (int i = 0; i < 2; i++)
        {
            if (Level == control.ClassChangeLV[i])
            {
                return i;
            }
        }
        return -1;
    }

    public bool ClassChange(PCControl control, int Class)
    {
        // The new model sits under the old one's parent with zero local offset and rotation, so it
        // takes the same place.
        Animation newModel = (Animation)Instantiate(GoodGuyModelListStr.GetAnimation(control.ClassChangeModel[Class]));
        newModel.transform.parent = control.charaAnimation.transform.parent;
        newModel.transform.localPosition = Vector3.zero;
        newModel.transform.localRotation = Quaternion.identity;
        // Held weapons are moved onto the new model's hand bones before the old model is
        // destroyed, so they are not destroyed with it. Archer: left hand. Gunner with both hands
        // filled: both. Any other non-Archer, including a Gunner with only the right hand filled:
        // right hand. Dog: nothing moves.
        if (control.job != ChaData.Job.Dog)
        {
            GoodGuyBodyLocation GGBL = control.charaAnimation.gameObject.GetComponent<GoodGuyBodyLocation>();
            if (GGBL != null)
            {
                Transform Parts;
                if (control.job == ChaData.Job.Archer && GGBL.leftHand.childCount > 0)
                {
                    Parts = GGBL.leftHand.GetChild(0);
                    Parts.parent = newModel.gameObject.GetComponent<GoodGuyBodyLocation>().leftHand;
                    Parts.localPosition = Vector3.zero;
                    Parts.localRotation = Quaternion.Euler(0, 0, 0);
                }
                else if (control.job == ChaData.Job.Gunner && GGBL.rightHand.childCount > 0 && GGBL.leftHand.childCount > 0)
                {
                    Parts = GGBL.rightHand.GetChild(0);
                    Parts.parent = newModel.gameObject.GetComponent<GoodGuyBodyLocation>().rightHand;
                    Parts.localPosition = Vector3.zero;
                    Parts.localRotation = Quaternion.Euler(0, 0, 0);

                    Parts = GGBL.leftHand.GetChild(0);
                    Parts.parent = newModel.gameObject.GetComponent<GoodGuyBodyLocation>().leftHand;
                    Parts.localPosition = Vector3.zero;
                    Parts.localRotation = Quaternion.Euler(0, 0, 0);
                }
                else if(control.job != ChaData.Job.Archer && GGBL.rightHand.childCount > 0)
                {
                    Parts = GGBL.rightHand.GetChild(0);
                    Parts.parent = newModel.gameObject.GetComponent<GoodGuyBodyLocation>().rightHand;
                    Parts.localPosition = Vector3.zero;
                    Parts.localRotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }
        Destroy(control.charaAnimation.gameObject);
        control.charaAnimation = newModel;
        // SetAnimation is sent so the control picks up the newly assigned model.
        control.SendMessage("SetAnimation", control);
        return true;
    }

    public override void SetGUISize()
    {
        return;
    }
    //outside this class, count EXP need to wait
    //attention: EXP will not be take in, only for show
    public IEnumerator CountEXP(ClearEXPBar bar, float now, float exp, int max)
    {
        // The bar moves from now toward now + exp; the shown value only, nothing is added to the
        // PC. Each frame's step is max·dt/CountTimeperBar, so a full bar takes CountTimeperBar
        // seconds. E.g. max 100, dt 0.02, 2.5 seconds gives 0.8 per frame. The final lines add the
        // remainder so the bar ends exactly on now + exp.
        bar.SetBar(now / (float)max);
        float perSize = ((float)max * Time.deltaTime) / CountTimeperBar;
        while (exp > perSize)
        {
            exp -= perSize;
            now += perSize;
            bar.SetBar(now / (float)max);
            yield return new WaitForEndOfFrame();
            perSize = ((float)max * Time.deltaTime) / CountTimeperBar;
        }
        now += exp;
        bar.SetBar(now / (float)max);
    }
}
