/*
 * Drives an NPC character that wanders between four points in the current map area. SetAI moves
 * the character into the NPC legion and layer, makes it controllable and attaches an effect. Go
 * toggles activity, and on the first activation it fills the four points from the area's
 * NPCMovePosition or, if the area has none, from the player start positions. When the NPC is hit,
 * ChangeTargetByHit may send it to one of the other points. GetTarget returns null, so the NPC
 * picks no attack target of its own.
 */
using UnityEngine;

public class AINPC : AIDefault
{
	[HideInInspector]
	public EnemyControl control;
	/// <summary>
	/// Index into MovePos of the current destination, kept in 0..3; it starts at 0.
	/// </summary>
	private int MoveTar;
	/// <summary>
	/// World-space wander points; all-zero entries mean they have not been filled yet.
	/// </summary>
	private Vector3[] MovePos = new Vector3[4];
	/// <summary>
	/// Chance passed to GetRandom on each hit; the area's NPCMovePosition.MoveChance replaces it
	/// when present.
	/// </summary>
	private float ChangeChance = 0.3f;
	/// <summary>
	/// Effect spawned by SetAI; Go(false) destroys it.
	/// </summary>
	private Transform Effect;
	void Awake ()
	{
		ConsiderTime = 0;
		control = GetComponent<EnemyControl>();
	}
 
	public override void Go(bool act){
		if(act != isActive){
			// Setting moveTarget to the current position makes the character stop where it stands.
			control.moveTarget = control.trans.position;
			control.actionTarget = null;
			if(act){
				// Only the first two entries are tested, so the points are read once, from the
				// area that is current at the first activation, and are kept on later activations.
				if(MovePos[0] == Vector3.zero && MovePos[1] == Vector3.zero){
					NPCMovePosition temp = MapData.Areas[StateControl.AreaNow].GetComponent<NPCMovePosition>();
					if(temp != null){
						for(int i = 0; i < 4; i++){
							// Area-local offsets become world positions by adding the area's
							// position; MovePosition needs at least four entries.
							MovePos[i] = temp.MovePosition[i] + MapData.Areas[StateControl.AreaNow].position;
						}
						ChangeChance = temp.MoveChance;
					}else{
						for(int i = 0; i < 4; i++){
							MovePos[i] = PlayerStartPosition.GetPlayerPosition(i, MapData.Areas[StateControl.AreaNow].position);
						}
					}
				}
			}
		}
		// This runs on every Go(false), even when the NPC was already inactive.
		if(!act && Effect != null) Destroy(Effect.gameObject);
		isActive = act;
		AIConsiderTime = ConsiderTime = 0;
	}
	
	public override void SetAI(float dis, int AITar){
		control.AI = this;
		// NPCLegionData is {legion, layer}, so the layer is PCColliderLayer (26) and the legion is
		// 4.
		gameObject.layer = ChaData.NPCLegionData[1];
		control.charaLegion = ChaData.NPCLegionData[0];
		control.ResetChara(false);
		control.isControlable = true;
		control.isInvincible = false;
		control.fingerCollider[0].gameObject.SetActive(false);
		control.fingerCollider[1].gameObject.SetActive(false);
		GoodGuyBodyLocation body = control.charaAnimation.gameObject.GetComponent<GoodGuyBodyLocation>();
		if(body != null && body.head != null){
			Effect = EffectManager.Show(EffectFlag.essence, body.head, Vector3.zero, false);
		}else{
			Effect = EffectManager.Show(EffectFlag.essence, control.trans);
		}
		SendMessage("HPSet", control, SendMessageOptions.DontRequireReceiver);
	}
	
	public override void ChangeTargetByHit(CharaControl cha){
		if(GetRandom(ChangeChance)){
			int temp = Random.Range(0,4);
			// The roll is repeated until it differs from the current index, so the NPC always
			// heads to one of the other three points.
			while(temp == MoveTar){
				temp = Random.Range(0,4);
			}
			MoveTar = temp;
			control.ActionMove(MovePos[MoveTar]);
		}
	}
	
	public override CharaControl GetTarget(float dis){
		CharaControl target = null;
		return target;
	}
}
