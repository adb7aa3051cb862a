using UnityEngine;

//法师强化

public class Skill45RE : SkillReceiverT {

}
