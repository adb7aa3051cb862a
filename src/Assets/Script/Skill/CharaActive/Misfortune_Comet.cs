/*
 * Skill 91 declares no members and takes everything from SkillReceiverT.
 */
using UnityEngine;

public class Skill91RE : SkillReceiverT
{
}
