/*
 * On release, acts only if skill num's gray overlay is inactive. A god target then uses the third
 * god skill and resets its icon, and any other target uses skill num.
 */
using UnityEngine;

public class ButtonUseSkill : MonoBehaviour {
	
	public int num;
	
	public void OnButtonRelease()
	{
		if(!GUISkill.control.ButtonGray[num].gameObject.activeInHierarchy)
		{
			if(GUISkill.Tar.isGod)
			{
				GUISkill.Tar.ActionSkill(SkillReceiverG.GodSkills[2],4);
				GUINormalIcons.SetSkillIcon((GUISkill.Tar as PCControl).ChaID, 0 , false);
			}		
			else
			{
				GUISkill.Tar.ActionSkill(num);
			}
		}
	}
}
