/*
 * Deducts the retry cost, passes the current area and clear experience to StartGame, then reloads
 * the stage at normal time scale.
 */
using UnityEngine;

public class ButtonReTry : MonoBehaviour
{
    public void OnButtonRelease()
    {
        PlayerData.money -= ButtonReTryMoney.GetReTryCash();
        StartGame.RetryStart = StateControl.AreaNow;
        StartGame.RetryExp = StateControl.ClearEXP;
        LevelLoader.instance.Load_Game(LevelLoader.instance.stageName);
        Time.timeScale = 1f;
        SkillReceiverG.TransformEffect = null;
    }
}
