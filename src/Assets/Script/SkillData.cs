/*
 * Holds per-skill settings as public fields with defaults; there is no logic here, so whatever
 * reads these values decides what the percents and times mean.
 */
using UnityEngine;

public class SkillData : MonoBehaviour
{
    public bool isGodSkill = false;
    public Texture Icon;

    public bool NeedTarget = true;
    public bool NeedBlock = false; //막기 필요

    public float ReloadTime = 30.0f;
    /// <summary>
    /// Starts below zero rather than at ReloadTime.
    /// </summary>
    public float ReloadTimeNow = -1.0f;
    public float MoveSpeed = 20.0f;

    public float AtkPercent = 1.0f;
    public float PowPercent = 1.0f;
    public float DuringTime = 10.0f;
    public float OurATKPercent = 1.0f;
	public float OurDEFPercent = 1.0f;
    public float OurMOVPercent = 1.0f;
    public float OurAPDPercent = 1.0f;
    public float OurDISPercent = 1.0f;
    public float OurDRPercent = 0.0f;
    public float OurCritPercent = 0.0f;
    public float OurCritDPercent = 0.0f;
    public float TarATKPercent = 1.0f;
    public float TarDEFPercent = 1.0f;
    public float TarMOVPercent = 1.0f;
    public float TarDRPercent = 0.0f; //적 피해감소

}
