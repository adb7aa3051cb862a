/*
 * Skill receiver whose SetSkill override has an empty body, so setup does nothing.
 */
using UnityEngine;

public class God05RE : SkillReceiverDefault
{
    public override void SetSkill(CharaControl control)
    {
    }
}
