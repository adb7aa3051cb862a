/// <summary>
/// Adds nothing to SkillReceiverT, so every call runs the inherited code.
/// </summary>
public class Skill34RE : SkillReceiverT
{
}
