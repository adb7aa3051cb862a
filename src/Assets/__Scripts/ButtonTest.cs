/*
 * Debug toggle panel in which each button instance picks its setting by Num. OnEnable reads the
 * current state and shows OK[0] for on or OK[1] for off. OnButtonRelease flips the matching static
 * flag, applies its side effects and updates the texture. Nums 8–11 and 12–15 form radio groups
 * that rescale the character root at playerID or at index 4, and DisableButtonWithOut marks the
 * other group members off. The static helpers resize boss HP bars from the width and height fields
 * relative to their Pre values.
 */
using UnityEngine;

public class ButtonTest : MonoBehaviour
{
    public int Num;
    public Renderer mat;
    /// <summary>
    /// Static flags are shared by every instance, so one button's toggle is seen by all of them.
    /// </summary>
    public static bool OneSkillOneTime=false;
    public GameObject TAR;
    public Texture[] OK=new Texture[2];
    public static float BossHpBarPreWidth = 2;
    public static float BossHpBarPreHeight = 1;

    public static float BossHpBarWidth = 2;
    public static float BossHpBarHeight = 1.5f;
	
    /// <summary>
    /// Private to this class and read or changed only by case 42; it starts true.
    /// </summary>
    private static bool FPSEnable=true;

    void OnEnable()
    {
        // A Num with no case leaves the texture as it is.
        switch (Num)
        {
            case 2:
                if (CharaControl.DrawGMStatus == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 6:
                if (CharaControl.ShowFCBox == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 8:
            case 9:
            case 10:
            case 11:
                if (ChaData.ChaRoot == null || ChaData.ChaRoot[PlayerData.playerID]==null)
                    return;
                // Num maps to scale 1 + (Num - 8) / 10, so 8–11 mean 1.0, 1.1, 1.2 and 1.3. The
                // button shows on when the root's x scale is within 0.05 of that value.
                if (Mathf.Abs(ChaData.ChaRoot[PlayerData.playerID].localScale.x - (1+(Num-8.0f)/10)/1f) < 0.05f)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 12:
            case 13:
            case 14:
            case 15:
                // Returns early, leaving the texture unchanged, when the roots do not exist yet.
                if (ChaData.ChaRoot == null || ChaData.ChaRoot[4] == null)
                    return;
                // The offset is 13 here, so 12–15 mean 0.9, 1.0, 1.1 and 1.2.
                if (Mathf.Abs(ChaData.ChaRoot[4].localScale.x - (1 + (Num - 13.0f) / 10) / 1f) < 0.05f)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 27:
                if (FingerControl.isHitBright == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 28:
                if (FingerControl.isHitEffect == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 40:
                if (ChaColliderAutoOffset.CanOffsetWhenAtk == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 41:
                if (ChaColliderAutoOffset.CanOffsetWhenMove == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 42:
                if (FPSEnable == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 43:
                if (OneSkillOneTime == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 44:
                if (PCControl.PushBackWhenMove == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
        }
    }
    public void OnButtonRelease()
    {
        // Each case flips its flag first, then sets the texture from the new value.
        switch (Num)
        {
            case 2:
                CharaControl.DrawGMStatus = !CharaControl.DrawGMStatus;
                if (CharaControl.DrawGMStatus == true)
                    mat.material.mainTexture = OK[0];
                else
                {
                    // Turning the status display off also clears what was already drawn.
                    CharaControl.CleanGMStatus();
                    mat.material.mainTexture = OK[1];
                }
                break;
            case 6:
                CharaControl.ShowFCBox = !CharaControl.ShowFCBox;
                // Notifies every child of both roots; children without a SetShowFCBox handler are
                // skipped.
                foreach (Transform T in ChaData.ChaRoot[PlayerData.playerID])
                {
                    T.SendMessage("SetShowFCBox", SendMessageOptions.DontRequireReceiver);
                }
                foreach (Transform T in ChaData.ChaRoot[4])
                {
                    T.SendMessage("SetShowFCBox", SendMessageOptions.DontRequireReceiver);
                }
                if (CharaControl.ShowFCBox == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 8:
            case 9:
            case 10:
            case 11:
                // E.g. Num 10 scales the player root to 1.2 and marks 8, 9 and 11 off.
                SetSize(PlayerData.playerID, (1 + (Num - 8.0f) / 10) / 1f);
                DisableButtonWithOut(8, 11, Num);
                break;
            case 12:
            case 13:
            case 14:
            case 15:
                // Num 12 gives 0.9 and Num 15 gives 1.2 on the root at index 4.
                SetSize(4, (1 + (Num - 13.0f) / 10) / 1f);
                DisableButtonWithOut(12, 15, Num);
                break;
            case 27:
                FingerControl.isHitBright = !FingerControl.isHitBright;
                if (FingerControl.isHitBright)
                {
                    mat.material.mainTexture = OK[0];
                }
                else
                {
                    mat.material.mainTexture = OK[1];
                }
                break;
            case 28:
                FingerControl.isHitEffect = !FingerControl.isHitEffect;
                if (FingerControl.isHitEffect)
                {
                    mat.material.mainTexture = OK[0];
                }
                else
                {
                    mat.material.mainTexture = OK[1];
                }
                break;
            case 40:
                ChaColliderAutoOffset.CanOffsetWhenAtk = !ChaColliderAutoOffset.CanOffsetWhenAtk;
                if (ChaColliderAutoOffset.CanOffsetWhenAtk)
                {
                    mat.material.mainTexture = OK[0];
                }
                else
                {
                    mat.material.mainTexture = OK[1];
                }
                break;
            case 41:
                ChaColliderAutoOffset.CanOffsetWhenMove = !ChaColliderAutoOffset.CanOffsetWhenMove;
                if (ChaColliderAutoOffset.CanOffsetWhenMove)
                {
                    mat.material.mainTexture = OK[0];
                }
                else
                {
                    mat.material.mainTexture = OK[1];
                }
                break;
            case 42:
                // Also shows or hides TAR to match the flag.
                FPSEnable=!FPSEnable;
                if (FPSEnable == true)
                {
                    TAR.SetActive(true);
                }
                else
                {
                    TAR.SetActive(false);
                }
                if (FPSEnable == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 43:
                OneSkillOneTime = !OneSkillOneTime;
                // Resets the playing skills after the rule changes.
                SkillReceiverDefault.ResetPlayingSkill();
                if (OneSkillOneTime == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
            case 44:
                PCControl.PushBackWhenMove = !PCControl.PushBackWhenMove;
                if (PCControl.PushBackWhenMove == true)
                    mat.material.mainTexture = OK[0];
                else
                    mat.material.mainTexture = OK[1];
                break;
        }
    }

    public static void SetSize(int tarRoot, float size)
    {
        // ratio is the old scale divided by the new one; e.g. going from 1.0 to 1.2 gives about
        // 0.833, so a child at x 6 moves to x 5. Each child's x and z are scaled by this ratio and
        // y is set to 0. size must be nonzero, and every child must have a CharaControl.
        float ratio = ChaData.ChaRoot[tarRoot].localScale.x /size;
        ChaData.ChaRoot[tarRoot].localScale = new Vector3(size, size, size);
        foreach (Transform T in ChaData.ChaRoot[tarRoot])
        {
            CharaControl CC = T.GetComponent<CharaControl>();
            CC.trans.position = new Vector3(CC.trans.position.x*ratio, 0, CC.trans.position.z*ratio);
        }
    }

    public void DisableButtonWithOut(int start, int end, int num)
    {
        ButtonTest BT=null;
        // Looks only at siblings under the same parent. Any sibling in the range other than num
        // gets the off texture, and this button gets the on texture.
        foreach (Transform T in transform.parent)
        {
            BT = T.gameObject.GetComponent<ButtonTest>();
            if (BT != null && BT.Num >= start && BT.Num <= end && BT.Num != num)
            {
                BT.mat.material.mainTexture = BT.OK[1];
            }
        }
        mat.material.mainTexture = OK[0];
    }

    public static void SetBossHpBarWidth()
    {
        // Width uses BossHpBarWidth with the base height; the height setter below mirrors this.
        foreach (Transform t in ChaData.ChaRoot[4])
        {
            CharaControl CC = t.GetComponent<CharaControl>();
            SetBossHpBar(CC, BossHpBarWidth, BossHpBarPreHeight);
        }
    }

    public static void SetBossHpBarHeight()
    {
        foreach (Transform t in ChaData.ChaRoot[4])
        {
            CharaControl CC = t.GetComponent<CharaControl>();
            SetBossHpBar(CC, BossHpBarPreWidth, BossHpBarHeight);
        }
    }

    public static void SetNPCHpBar(CharaControl tar, float width, float height)
    {
        // Sizes are ratios to the Pre values: with the defaults, width 2 and height 1.5 give 1 by
        // 1.5. There is no boss check here.
        tar.hpBar.SetBarSize(width / BossHpBarPreWidth, height / BossHpBarPreHeight, 1);
    }

    public static void SetBossHpBar(CharaControl tar, float width, float height)
    {
        if (CheckisBoss(tar))
        {
            tar.hpBar.SetBarSize(width / BossHpBarPreWidth, height / BossHpBarPreHeight, 1);
            // Compounds on every call: two calls leave the second finger collider at 0.49 of its
            // original scale.
            tar.fingerCollider[1].transform.localScale *= 0.7f;
        }
    }

    public static bool CheckisBoss(CharaControl tar)
    {
        // True exactly when level / 1000 equals 1. For an integer level that means 1000 through
        // 1999, e.g. 1005 but not 999 or 2000.
        if (tar != null && tar.level / 1000 == 1)
        {
            return true;
        }
        return false;
    }
}
