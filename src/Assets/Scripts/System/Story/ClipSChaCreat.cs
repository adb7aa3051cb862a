/*
 * Unless skipping, instantiates the animated model for SChaID and builds a two-level hierarchy: an
 * outer rotater named after the model, and an inner TargetModel that holds a shadow effect and the
 * model. The rotater gets a StoryModelAnimation and is registered with StoryManager under SChaID
 * before being placed at pos and rot.
 */
using UnityEngine;

public class ClipSChaCreat : StoryClip
{
	public int SChaID;
	public float ShadowRadius=1.2f;
	public float SChaSize=1.0f;
	public Vector3 pos=Vector3.zero;
	public Quaternion rot=Quaternion.identity;
	
	public override void ClipAct()
	{
		if(StoryManager.isSkip)return;
		Animation anis=(Animation)Instantiate(StoryItemListStr.GetModelAnimation(SChaID));
		
		if(anis!=null)
		{
			Transform ModelRotater=new GameObject(anis.name).transform;
			Transform Model=new GameObject("TargetModel").transform;
			
			Transform Shodow=EffectManager.Show(53,Model);
			Shodow.localScale=new Vector3(ShadowRadius,1,ShadowRadius);
			Shodow.localPosition=new Vector3(0,0.05f,0f);
			
			anis.transform.parent=Model;
			anis.transform.localPosition=Vector3.zero;
			anis.transform.localRotation=Quaternion.identity;
			anis.transform.localScale=Vector3.one;
			
			Model.parent=ModelRotater;
			Model.transform.localPosition=Vector3.zero;
			// The inner model is turned 180 degrees and scaled by SChaSize, leaving the facing to
			// the outer rotater's rotation.
			Model.transform.localRotation=Quaternion.Euler(0,180,0);
			Model.transform.localScale=Vector3.one*SChaSize;
			
			StoryModelAnimation tempModelAnimation=ModelRotater.gameObject.AddComponent<StoryModelAnimation>();
			tempModelAnimation.SetAni(anis);
			
			StoryManager.ModelCreate(ModelRotater,SChaID);
			
			ModelRotater.position=pos;
			ModelRotater.rotation=rot;
		}
	}
	public void SetPos()
	{
		pos = new Vector3(pos.x,0.2f,pos.z);
		rot = Quaternion.Euler(0,rot.eulerAngles.y,0);
	}
}
