using UnityEngine;

/// <summary>
/// IsCoolDown returns true once reloadTime is zero or below; nothing here changes reloadTime or
/// reads castTime.
/// </summary>
public class SkillDefault : MonoBehaviour
{
    public float castTime = 0.0f;
    public float reloadTime = 0.0f;

    public bool IsCoolDown()
    {
        if(reloadTime <= 0.0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
