/*
 * Adds no members of its own; all of its behavior is inherited from SkillReceiverT.
 */
using UnityEngine;

public class Skill85RE : SkillReceiverT
{
}
