/// <summary>
/// Takes all behaviour from SkillReceiverT and adds or overrides nothing.
/// </summary>
public class Skill32RE : SkillReceiverT
{
}
