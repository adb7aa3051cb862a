/// <summary>
/// Uses SkillReceiverT's behaviour unchanged and declares no members of its own.
/// </summary>
public class Skill36RE : SkillReceiverT
{
}
