using UnityEngine;

public abstract class StoryClip : MonoBehaviour {
	public enum Type{
		Dialog,				//對話訊息
		DialogClean,
		
		PCAct,				//主角動畫
		PCMove,				//主角換位置
		PCEffect,			//主角特效顯示
		
		SChaCreat,			//關鍵道具角色生成
		SChaAct,			//關鍵道具角色動畫
		SChaMove,			//關鍵道具角色移動
		SChaEffect,			//關鍵道具特效顯示
		SChaDelete,			//關鍵道具角色消失
		
		SceneEffect,		//場景特效
		End,				//故事結束，移除所有物件
		NPCMove,			//移動指定敵人
		ReturnToMenu,		//回到選單
		PlayMovie,
		ChangeBGM,
		Sound
	}
	public int StoryType = 0;
	
	public float StartTime=0.0f;
	public bool AutoNext=true;
	
	public void CleanStoryClip(){
		DestroyImmediate(this);
	}
	
	public abstract void ClipAct();
}
