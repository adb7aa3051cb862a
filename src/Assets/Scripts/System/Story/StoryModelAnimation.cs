/*
 * Sets up a story model's Animation from the clip names in its ModelAniString, then cross-fades
 * those clips on request. SetAni must run first: it stores both components, assigns wrap modes and
 * layers, and starts the idle clip. The other methods assume that setup succeeded.
 */
using UnityEngine;

public class StoryModelAnimation : MonoBehaviour
{
	private Animation ani;
	private ModelAniString aniName;
	
	public void SetAni(Animation animation)
	{
		ani=animation;
		aniName=animation.gameObject.GetComponent<ModelAniString>();
		
		// If either component is missing, the script disables itself and setup stops.
		if(ani==null || aniName==null){Debug.Log("Can't find charaAnimation of "+gameObject.name);enabled=false;return;}
			
		#region 常規
		// An idle clip is required; without one, setup stops and the component is disabled.
		if(aniName.ani_Idle.Length>0)
		{
			ani[aniName.ani_Idle].wrapMode=WrapMode.Loop;
			ani.clip=ani.GetClip(aniName.ani_Idle);
		}
		else{Debug.Log("Cha "+gameObject.name+"'s Animation Error");enabled=false;return;}
		
		if(aniName.ani_Move.Length>0)
		{
			ani[aniName.ani_Move].wrapMode=WrapMode.Loop;
		}
		if(aniName.ani_Dead.Length>0)
		{
			// The death clip holds its last frame and plays on layer 9, above the other layers set
			// here, so it overrides them.
			ani[aniName.ani_Dead].wrapMode=WrapMode.ClampForever;
			ani[aniName.ani_Dead].layer=9;
		}
		for(int i=0;i<aniName.ani_AtkCount;i++)
		{
			// Attack names are read until ani_AtkCount is reached or a null entry is found.
			if(aniName.ani_Atk[i]==null)break;
			ani[aniName.ani_Atk[i]].wrapMode=WrapMode.Once;
			ani[aniName.ani_Atk[i]].layer=0;
		}
		if(aniName.ani_Win.Length>0)
		{
			ani[aniName.ani_Win].wrapMode=WrapMode.Once;
			ani[aniName.ani_Win].layer=2;
		}
		if(aniName.ani_LVUp.Length>0)
		{
			// Setting the speed to the clip length divided by 3 makes the clip last about 3
			// seconds; for example, a 6 s clip plays at speed 2.
			ani[aniName.ani_LVUp].speed=ani[aniName.ani_LVUp].length/3;
			ani[aniName.ani_LVUp].wrapMode=WrapMode.Once;
			ani[aniName.ani_LVUp].layer=2;
		}
		if(aniName.ani_Skill.Length>0)
		{
			for(int i=0;i<aniName.ani_Skill.Length;i++)
			{
				ani[aniName.ani_Skill[i]].layer=5;
			}
		}
		// A god clip name that the Animation lacks is cleared, so AnimationGod later does nothing.
		if(aniName.ani_God.Length>0 && ani[aniName.ani_God]==null)
		{
			aniName.ani_God=string.Empty;
		}
		#endregion
		
		AnimationIdle();
	}
	
	#region 劇情動畫控制
	void AnimationIdle()
	{
		ani.CrossFade(aniName.ani_Idle);
	}
	void AnimationMove()
	{
		if(!ani.IsPlaying(aniName.ani_Move)){ani.CrossFade(aniName.ani_Move);}
	}
	
	void AnimationAttack () {AnimationAttack(-1);}
	void AnimationAttack(int noUse)
	{
		if(aniName!=null && aniName.ani_AtkCount>0)
		{ani.CrossFade(aniName.ani_Atk[Random.Range(0,aniName.ani_AtkCount)],0.1f,PlayMode.StopAll);}
	}
	public void AnimationAttackByNum(int num)
	{
		if(aniName!=null && aniName.ani_AtkCount>num)
		{ani.CrossFade(aniName.ani_Atk[num],0.1f,PlayMode.StopAll);}
	}
	
	void AnimationDead()
	{
		if(aniName!=null && aniName.ani_Dead.Length>0)
		{ani.CrossFade(aniName.ani_Dead);}
	}
	
	void AnimationWin()
	{
		if(aniName!=null && aniName.ani_Win.Length>0)
		{ani.CrossFade(aniName.ani_Win);}
	}
	void AnimationLevelUp()
	{
		if(aniName!=null && aniName.ani_LVUp.Length>0)
		{ani.CrossFade(aniName.ani_LVUp);}
	}
	
	void AnimationGod()
	{
		if(aniName!=null && aniName.ani_God.Length>0)
		{ani.CrossFade(aniName.ani_God);}
	}
	public void AnimationCross(string name)
	{
		// A held death clip is stopped first so that it does not mask the new cross-fade.
		if(ani.IsPlaying(aniName.ani_Dead))
		{ani.Stop();}
		ani.CrossFade(name);
	}
	#endregion
}
