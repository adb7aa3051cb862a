/// <summary>
/// Adds nothing to SkillReceiverT, so every call runs the inherited code.
/// </summary>
public class Skill40RE : SkillReceiverT
{
}
