/*
 * On button release, reads the equipment in the player's prop slot ItemNum and applies one effect,
 * tested in order: heal every player character, give each a timed attack/defence modifier, or
 * damage every enemy. The slot is then marked used in the icons and removed.
 */
using UnityEngine;

public class ButtonUseItem : MonoBehaviour {

	
	public int ItemNum;
	
	public void OnButtonRelease()
	{
		// A negative prop id means nothing is done, and the slot is neither marked nor removed.
		if(PlayerData.GetProps(ItemNum) >= 0)
		{
			if(SystemData.isSoundEnable)
			{
				EffectManager.Show(58, Vector3.zero);
			}
			Equipment ep = EquipmentTable.get_Equip(PlayerData.GetProps(ItemNum));
			if(ep.AddPCsHp>0)
			{
				for(int i = 0 ; i < ChaData.charaControls.Length ; i++)
				{
					// Hit gets the negated amount, so AddPCsHp 0.3 on a character with GAME_MaxHp
					// 1000 passes -300.
					ChaData.charaControls[i].Hit(-ChaData.charaControls[i].GAME_MaxHp * ep.AddPCsHp);
					EffectManager.Show(46, ChaData.charaControls[i].trans);
				}
			}
			else if(ep.TimeSpan>0)
			{
				for (int i=0;i<ChaData.charaControls.Length;++i)
				{
					ChaData.charaControls[i].gameObject.AddComponent<ChaStatusModifier>().SetData(
						ep.AddPCsAtk, ep.AddPCsDef, 1, 0, 0, 0, 1, 1, ep.TimeSpan, -1);
					// Effect choice: AddPCsAtk of 1.9 or more uses effect 59, otherwise whichever
					// of attack or defence is larger picks 47 or 48.
					if(ep.AddPCsAtk>=1.9f)
					{
						EffectManager.Show(59, ChaData.charaControls[i].trans);
					}
					else if(ep.AddPCsAtk > ep.AddPCsDef)
					{
						EffectManager.Show(47, ChaData.charaControls[i].trans);
					}
					else
					{
						EffectManager.Show(48, ChaData.charaControls[i].trans);
					}
				}
			}
			else if(ep.AddPCsHp<0)
			{
				EffectManager.Show(60, StateControl.CameraSpot.position);
				CharaControl[] damageCC = ChaData.GetEnemyControls (ChaData.PlayerEnemys);
				// Bosses take a tenth of STA_MaxHp plus GAME_Def, and every other enemy takes
				// 999999.
				for(int i = 0 ; i < damageCC.Length ; i++)
					if (ButtonTest.CheckisBoss (damageCC[i]))
						damageCC[i].SendMessage("Hit",damageCC[i].STA_MaxHp/10+damageCC[i].GAME_Def, SendMessageOptions.DontRequireReceiver);
					else
						damageCC[i].SendMessage("Hit",999999f, SendMessageOptions.DontRequireReceiver);
			}
			GUINormalIcons.SetItemUsed(ItemNum);
			PlayerData.RemoveProps(ItemNum);
		}
	}
}
