/*
 * Subclass of SkillReceiverG that adds no members; all of its behavior is inherited.
 */
using UnityEngine;

public class GodChangeRE : SkillReceiverG
{
}
