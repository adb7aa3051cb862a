using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class StoryManager : MonoBehaviour
{
	[HideInInspector]public int ClipNow;
	public StoryClip[] Clips=new StoryClip[0];
	
	private bool NeedClickToNext=false;
	public GameObject StoryItems;
	public int StoryModelTotal=0;
	public int StoryModelNow=0;

	public int[] ModelID;
	public Transform[] Model ;
	
	public static StoryManager control;
	
	#region 劇情播放
	public static bool isSkip=false;
	public void ShowClip()
	{
		if(ClipNow<Clips.Length)Clips[ClipNow].ClipAct();
		if(ClipNow<Clips.Length-1)
		{
			if(isSkip || Clips[ClipNow].AutoNext)
			{
				NeedClickToNext=false;
				StartCoroutine(CountTime());
			}
			else{NeedClickToNext=true;}
		}
		else
		{
			if(isSkip)SkipEnd();
		}
	}
	
	public void ClickToNext()
	{
		if(NeedClickToNext && !isSkip)
		{
			NeedClickToNext=false;
			StartCoroutine(CountTime());
		}
	}
	public IEnumerator StartCountTime()
	{
		NeedClickToNext=false;
		if(Clips[ClipNow+1].StartTime>0)
		{
			yield return new WaitForSeconds(Clips[ClipNow+1].StartTime);
		}
		ClipNow++;
		ShowClip();
	}
	public IEnumerator CountTime()
	{
		NeedClickToNext=false;
		if(Clips[ClipNow+1].StartTime-Clips[ClipNow].StartTime>0 && !isSkip)
		{
			yield return new WaitForSeconds(Clips[ClipNow+1].StartTime-Clips[ClipNow].StartTime);
		}
		ClipNow++;
		ShowClip();
	}
	#endregion
	#region StoryItem生命週期
	public void SetStoryItems()
	{
		StoryItems=new GameObject("StoryItems");
		Model=new Transform[StoryModelTotal];
		ModelID=new int[StoryModelTotal];
		
		GUINormalIcons.SetNormalButtons(false);
	}
	public void DeleteStoryItems()
	{
		Model=null;
		ModelID=null;
		
		Destroy(StoryItems);
		GUINormalIcons.SetNormalButtons(true);
	}
	#endregion
	#region StoryItem動畫功能處理
	public static void ModelCreate(Transform model,int ID)
	{
		if(isSkip)return;
		model.transform.parent=control.StoryItems.transform;
		control.Model[control.StoryModelNow]=model;
		control.ModelID[control.StoryModelNow]=ID;
		control.StoryModelNow++;
	}
	public static void ModelAct(int ID,string ani)
	{
		control.ModelGet(ID).SendMessage("AnimationCross",ani,SendMessageOptions.DontRequireReceiver);
	}
	public static void ModelDelete(int ID)
	{
		Transform tar=control.ModelGet(ID);
		if(tar!=null){Destroy(tar.gameObject);}
	}
	public static void ModelEffect(int SChaID,int EffectID,float time)
	{
		ModelEffect(control.ModelGet(SChaID),EffectID,time);
	}
	public static void ModelEffect(Transform tran,int EffectID,float time)
	{
		if(tran==null || EffectID<0)return;
		if(EffectID>=1000){Destroy(EffectManager.Show(StoryItemListStr.GetEffectTransform(EffectID-1000),tran,Vector3.zero,false).gameObject,time);}
		else
		{
			Vector3 tempVel=Vector3.zero;
			if(EffectID<=52 && EffectID>=50)tempVel+=Vector3.up*2f;
			Destroy(EffectManager.Show(EffectID,tran,tempVel,false).gameObject,time);
		}
	}
	public static void ModelEffect(Vector3 pos,int EffectID,float time)
	{
		if(EffectID<0)return;
		if(EffectID>=1000){Destroy(((Transform)Instantiate(StoryItemListStr.GetEffectTransform(EffectID-1000),pos,Quaternion.identity)).gameObject,time);}
		else{Destroy(EffectManager.Show(EffectID,pos).gameObject,time);}
	}
	public static void ModelMove(int ID,Vector3 pos,Quaternion rot,float speed,float Rspeed)
	{
		ModelMove(control.ModelGet(ID),pos,rot,speed,Rspeed);
	}
	public static void ModelMove(Transform Model,Vector3 pos,Quaternion rot,float speed,float Rspeed)
	{
		if(Model==null)return;
		if(isSkip)
		{
			control.MoveImm(Model,pos,rot,speed,Rspeed);
			return;
		}
		Model.SendMessage("ActionStory",true,SendMessageOptions.DontRequireReceiver);
		Model.SendMessage("AnimationMove",SendMessageOptions.DontRequireReceiver);
		control.MoveStart(Model,pos,rot,speed,Rspeed);
	}
	public void MoveStart(Transform Model,Vector3 pos,Quaternion rot,float speed,float Rspeed)
	{
		if(isSkip)MoveImm(Model,pos,rot,speed,Rspeed);
		else{StartCoroutine(Move(Model,pos,rot,speed,Rspeed));}
	}
	IEnumerator Move(Transform tar,Vector3 pos,Quaternion rot,float speed,float Rspeed)
	{
		float MtimeTotal=Vector3.Distance(tar.position,pos)/speed;
		float RtimeTotal=Quaternion.Angle(tar.rotation,rot)/Rspeed;

		float timeNow=Time.deltaTime;
		
		Vector3 prePos=tar.position;
		Quaternion preRot=tar.rotation;
		while((timeNow<MtimeTotal||timeNow<RtimeTotal) && !isSkip)
		{
			tar.SendMessage("AnimationMove",SendMessageOptions.DontRequireReceiver);
			if(timeNow<MtimeTotal)tar.position = Vector3.Slerp(prePos,pos,timeNow/MtimeTotal);
			if(timeNow<RtimeTotal)tar.rotation = Quaternion.Slerp(preRot,rot,timeNow/RtimeTotal);
			yield return new WaitForEndOfFrame();
			timeNow+=Time.deltaTime;
		}
		tar.position=pos;
		tar.rotation=rot;
		
		tar.SendMessage("AnimationIdle",SendMessageOptions.DontRequireReceiver);
		tar.SendMessage("ActionStory",false,SendMessageOptions.DontRequireReceiver);
	}
	void MoveImm(Transform tar,Vector3 pos,Quaternion rot,float speed,float Rspeed)
	{
		tar.position=pos;
		tar.rotation=rot;

		tar.SendMessage("AnimationIdle",SendMessageOptions.DontRequireReceiver);
	}
	public Transform ModelGet(int ID)
	{
		for(int i=0;i<StoryModelNow;i++)
		{
			if(ModelID[i]==ID)return Model[i];
		}
		return null;
	}
	#endregion
	#region 跳過劇情功能
	public IEnumerator SkipStory()
	{
		if(ClipNow<0 || ClipNow>=Clips.Length-2)yield break;
		if(isSkip)yield break;
		isSkip=true;
		
		GUIDialog.DisableAllString();
		
		GUIBlackScreen.FadeTime=0.3f;
		GUICamera.ShowGUI(0);
		
		yield return new WaitForSeconds(GUIBlackScreen.FadeTime);
		for(int i=0;i<ChaData.charaControls.Length;i++)
		{
			ChaData.charaControls[i].charaAnimation.Stop();
			ChaData.charaControls[i].ActionStory(false);
		}
		if(NeedClickToNext)
		{
			NeedClickToNext=false;
			StartCoroutine(CountTime());
		}
		if(isSkip)Time.timeScale=5f;
	}
	public void SkipEnd()
	{
		Time.timeScale=1f;
		GUICamera.FadeOutBlack();
		isSkip=false;
	}
	#endregion
	public abstract void StoryStart();
	public abstract void StoryEnd();
}
