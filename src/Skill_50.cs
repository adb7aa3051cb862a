using UnityEngine;

//武僧强化

public class Skill50RE : SkillReceiverT {

}
