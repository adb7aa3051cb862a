/*
 * Keeps one party member's saved state (encrypted level, experience, character id, equipment and
 * skill slots) and converts it to and from a comma-separated save line. GetFileSaveString writes
 * level, exp, four equip ids, ChaID, three active, three passive, then six and six learned skills.
 * ReadFileSaveString reads them back in that same order.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class PC{

	public static int MaxLevel=60;
	
	//encrypt
	private int level;
	public int Level { 
	    get { return DataLoader.Decrypt(level); } 
		set { level = DataLoader.Encrypt(value); }
	
	}
	

    public int EXPNow;
	public int ChaID;
	public int[] EquipID = new int[]{-1,-1,-1,-1};
	public int[] ActiveSkills = new int[]{-1,-1,-1};
	public int[] PassiveSkills = new int[]{-1,-1,-1};
	public int[] LearnedActiveSkills = new int[]{-1,-1,-1,-1,-1,-1};
	public int[] LearnedPassiveSkills = new int[]{-1,-1,-1,-1,-1,-1};
	
	//RPG system
	public int GetATK(){
		
	return 20;
	}
	
	public int GetDEF(){
		return 20;
	}
	
	/// <summary>
	/// Initial StringBuilder capacity: (4+3+3+6+6)*2+1+4 = 49 with the default array sizes. A
	/// longer result just grows the builder.
	/// </summary>
	public int SaveStringLength {
	    get{
		    //equip + activeSkill + Passive + LearnedActive + Learned Passive + Cah level + exp
        int length = (EquipID.Length 
		             + ActiveSkills.Length
					 + PassiveSkills.Length
					 + LearnedActiveSkills.Length
					 + LearnedPassiveSkills.Length) * 2 + 1 + 4;
		return length;
		}
	}
    
	/// <summary>
	/// Moves every non -1 entry to the front in its old order and pads with -1, so {-1,7,-1}
	/// becomes {7,-1,-1}. The input array itself is not changed.
	/// </summary>
	private int[] SortSkill(int[] skill)
	{
	    
	    int[] newSkill = new int[skill.Length];
		for(int i = 0;i < newSkill.Length;i++)
		    newSkill[i] = -1;
	    
		//Sort
		int x = 0;
		for(int i = 0;i < skill.Length;i++)
		{
		    if(skill[i] == -1)
			    continue;
			
			newSkill[x] = skill[i];
			x++;
		}
		return newSkill;
	}
	
	//File Save
	public string GetFileSaveString()
	{
	    StringBuilder sb = new StringBuilder(SaveStringLength);
		sb.Append(Level.ToString());
		sb.Append(",");
		sb.Append(EXPNow.ToString());
		
		//equip
		for(int i = 0;i < EquipID.Length;i++)
		{
		    sb.Append(",");
			sb.Append(EquipID[i].ToString());
		}
		sb.Append(",");
		sb.Append(ChaID.ToString());
		
	    // Saving also replaces the live ActiveSkills and PassiveSkills arrays with their sorted
	    // copies, so slot positions can shift after a save.
	    ActiveSkills = SortSkill(ActiveSkills);
		for(int i = 0;i < ActiveSkills.Length;i++)
		{
		    sb.Append(",");
			sb.Append(ActiveSkills[i].ToString());
		}
		
		PassiveSkills = SortSkill(PassiveSkills);
		for(int i = 0;i < PassiveSkills.Length;i++)
		{
		    sb.Append(",");
			sb.Append(PassiveSkills[i].ToString());
		}
		
		for(int i = 0;i < LearnedActiveSkills.Length;i++)
		{
		    sb.Append(",");
			sb.Append(LearnedActiveSkills[i].ToString());
		}
		
		for(int i = 0;i < LearnedPassiveSkills.Length;i++)
		{
		    sb.Append(",");
			sb.Append(LearnedPassiveSkills[i].ToString());
		}

		return sb.ToString();
	}
	
	public void ReadFileSaveString(string strFileSave)
	{
	    string[] strSplit = strFileSave.Split(new char[]{','});
		
		//level + exp + equip + chaid + skills
		if(strSplit == null || strSplit.Length != 25)
		{
		    Debug.LogWarning("strFileSave not correct in PC");
		    return;
		}
		
		//split
		int x = 0;
		//level
		Level = int.Parse(strSplit[x]);
		x ++;
		//exp
		EXPNow = int.Parse(strSplit[x]);
		x ++;
		//equip
		for(int i = 0;i < EquipID.Length;i++)
		{
		    EquipID[i] = int.Parse(strSplit[x]);
			x ++;
		}
		//chaid
		ChaID = int.Parse(strSplit[x]);
		x ++;
		
		for(int i = 0;i < ActiveSkills.Length;i++)
		{
		    ActiveSkills[i] = int.Parse(strSplit[x]);
			x ++;
		}
		
		for(int i = 0;i < PassiveSkills.Length;i++)
		{
		    PassiveSkills[i] = int.Parse(strSplit[x]);
			x ++;
		}
		
		for(int i = 0;i < LearnedActiveSkills.Length;i++)
		{
		    LearnedActiveSkills[i] = int.Parse(strSplit[x]);
			x ++;
		}
		
		for(int i = 0;i < LearnedPassiveSkills.Length;i++)
		{
		    LearnedPassiveSkills[i] = int.Parse(strSplit[x]);
			x ++;
		}
	}
	
}
