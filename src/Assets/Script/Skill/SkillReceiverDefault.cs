/*
 * Holds the caster and the skill data that every receiver works with, along with a static set of
 * playing-skill flags shared by all receivers. SetPlayingSkill and GetPlayingSkill map a legion
 * number to a slot: -1 uses slot 4 and 0 uses slot 0. Other legions are not stored, and reading
 * them reports true. SendDamageToAll sends Hit to every character in charaControls and can also
 * attach a status modifier.
 */
using UnityEngine;

public abstract class SkillReceiverDefault : MonoBehaviour
{
    /// <summary>
    /// Static, so the flags are shared by all receivers and last until ResetPlayingSkill clears
    /// them.
    /// </summary>
    private static bool[] isPlayingSkill = new bool[5];

    [HideInInspector]
    public SkillData data;

    [HideInInspector]
    public CharaControl control;

    public static void ResetPlayingSkill()
    {
        for (int i = 0; i < isPlayingSkill.Length; i++)
        {
            isPlayingSkill[i] = false;
        }
    }
    public static void SetPlayingSkill(int legion, bool play)
    {
        // Only legions -1 and 0 write a flag. Legion 4 and every other value change nothing.
        switch (legion)
        {
            case -1:
                isPlayingSkill[4] = play;
                break;
            case 0:
                isPlayingSkill[legion] = play;
                break;
            case 4:
                break;
        }
    }
    public static bool GetPlayingSkill(int legion)
    {
        switch (legion)
        {
            case -1:
                return isPlayingSkill[4]; // Mob&Boss
            case 0:
                return isPlayingSkill[legion];
            case 4:
                return true; // Mob&Boss
            // Legions that are not stored read as true. For example, GetPlayingSkill(2) returns
            // true even right after ResetPlayingSkill.
            default:
                return true;
        }
    }



    public abstract void SetSkill(CharaControl con);

    public void SendDamageToAll(bool haveEffect, int SkillNum, bool isTar)
    {
        CharaControl charaControl = null;
        int Count = 0;
        // Covers every entry but the last one. Count only advances when the slot still holds the
        // same control after Hit. If Hit replaced that entry, the new occupant is processed on the
        // next pass.
        while (Count < ChaData.charaControls.Length - 1)
        {
            charaControl = ChaData.charaControls[Count];
            charaControl.SendMessage("Hit", data.AtkPercent * control.GAME_Atk, SendMessageOptions.DontRequireReceiver);
            if (charaControl == ChaData.charaControls[Count])
            {
                if(haveEffect)
                    charaControl.gameObject.AddComponent<ChaStatusModifier>().SetData(data, SkillNum, isTar);
                ++Count;
            }
        }
        // The last character is handled here. It gets the modifier before its Hit message,
        // whatever haveEffect says. For example, with three characters, entries 0 and 1 go through
        // the loop and entry 2 comes here.
        if (ChaData.charaControls.Length > 0)
        {
            ChaData.charaControls[ChaData.charaControls.Length - 1].gameObject.AddComponent<ChaStatusModifier>().SetData(data, SkillNum, isTar); //for Mage Defense
            ChaData.charaControls[ChaData.charaControls.Length - 1].SendMessage("Hit", data.AtkPercent * control.GAME_Atk, SendMessageOptions.DontRequireReceiver);
        }
    }


}
