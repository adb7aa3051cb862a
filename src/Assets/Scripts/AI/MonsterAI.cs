public class MonsterAI
{
	public int EscapeCondition = 0; //0 no, 1 rate, 2 force
	public float SelectDistance = 30;
	
	//Escape Setting.
	public float EscapeTime = 3.5f;
	public float EscapeHP = 0.3f;
	public int SelectTargetEnemy = 0;	//-1, Player & NPC, 0, Player, 1 NPC, 2 Monster, 3 float Player, 4 float NPC
	public float RageLoudResist = 0;	//less then 0, more easy fear.
	public int EscapeTeamOrder = -1;
	
	//AI change when HP > ?
	public float AIChangeHP = 0.8f;
	public int AIChangeID = 1;
	
	//Siege Assistance
	public int SiegeTeamOrder = -1;
	
	//Boss Ani Show
	public float ShowLVUpAniPercent = 0.5f;
	
	//Change Target by Persent
	public float SelectTargetPercent = 0.3f;
	
	//Random Target when Same Hate
	public float SelectRandomPercent = 0.5f;
	
	//Work Hate
	public float HateByKnight = 100;
	public float HateByPaladin = 60;
	public float HateByMelee = 30;
	public float HateByRange = 10;
	public float HateReducesByS = 20;
	public float AutoSearchByTime = 5;
	public float AutoSearchSpeedUp = -1;
	public float AutoSearchResTime = -1; //-1 not change it.
	//Hp
	public int HPSkill1ID = 2500;
	public float HPSkill1Percent = 0.8f;
	
	public int HPSkill2ID = 2600;
	public float HPSkill2Percent = 0.5f;
	//Random 
	public int RandomSkill1ID = 2700;
	public float RandomSkill1Percent = 0.1f;
	public float RandomSkill1CD = 15.0f;
	
	public int RandomSkill2ID = 2400;
	public float RandomSkill2Percent = 0.1f;
	public float RandomSkill2CD = 30.0f;
	
}
