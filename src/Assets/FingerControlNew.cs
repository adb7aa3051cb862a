/*
 * Routes every touch to GUI buttons or to characters on the field, with no cap on touch count. A
 * GUI hit sends ButtonPress, ButtonHold or ButtonRelease by SendMessage to a collider with a
 * ButtonTrigger, then ends Update. On the field, press and drag highlight the character under a
 * "FingerCollider" through SetColliderSelect. Release acts on that highlight: an own character
 * becomes controlTarget and opens the skill GUI. A highlighted enemy is attacked by every SEL.ME
 * character that counts it as an enemy, and ground moves all SEL.ME characters plus controlTarget.
 */
using UnityEngine;

public class FingerControlNew : MonoBehaviour
{	
	public CharaControl controlTarget = null;
	private CharaControl target = null;

	public bool UseDrag = true;
	public bool CanClickMove = true;
	public bool CanClickAttack = true;

	private bool PCsControllable = true;
	private bool PressGUI = false;

	/// <summary>
	/// When false, the field raycast only hits ChaData.EnemyPlusGround, so own characters cannot be
	/// picked by touch.
	/// </summary>
	public static bool CanSelectPCOnField = true;

	void Update()
	{
		for (int i = 0; i < InputController.getTouchCount(STATE.MAIN); i++) {
			Ray ray = GUICamera.getGuiCamera().ScreenPointToRay(InputController.getPosition(i));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if (InputController.getTouchDown(i))
				{
					PressGUI = true;
					if(hit.collider.GetComponent<ButtonTrigger> () != null){
						hit.collider.SendMessage("ButtonPress");
					}
				}
				else if (InputController.getTouch(i))
				{				
					if(hit.collider.GetComponent<ButtonTrigger> () != null){
						hit.collider.SendMessage("ButtonHold");
					}
				}
				else if (InputController.getTouchUp(i))
				{
					PressGUI = false;
					if(hit.collider.GetComponent<ButtonTrigger> () != null){
						hit.collider.SendMessage("ButtonRelease");
					}
				}
				return;
			}		
			else if (PCsControllable)
			{
				bool raycastTrue = false;
				ray = Camera.main.ScreenPointToRay(InputController.getPosition(i));
				
				// If nothing is selected, or a Priest is selected, the mask is the player's own
				// layer plus layer 28; otherwise it is ChaData.ChaLayerPlusGround.
				if(!CanSelectPCOnField){
					raycastTrue = Physics.Raycast (ray, out hit, 25f, ChaData.EnemyPlusGround);
				}
				else if (!isCharaSelected () || (controlTarget != null && controlTarget.job == ChaData.Job.Priest)){
					raycastTrue = Physics.Raycast (ray, out hit, 25f, 1 << ChaData.PlayersLayer [PlayerData.playerID] | 1 << 28);	
				}
				else {
					raycastTrue = Physics.Raycast (ray, out hit, 25f, ChaData.ChaLayerPlusGround);
				}
				
				if (raycastTrue)				
				{
					
					if (InputController.getTouchDown(i))
					{
						// Before a new touch picks anything, every character's actionTarget with
						// selection value 1 is set back to -1.
						for(int j = 0; j < ChaData.charaControls.Length; j++){
							if(ChaData.charaControls[j].actionTarget != null && ChaData.charaControls[j].actionTarget.GetSelected () == 1){
								ChaData.charaControls[j].actionTarget.SetSelected(-1);
							}
						}

						if (hit.collider.name.Equals ("FingerCollider")) {
							SetColliderSelect(hit.collider);
						}
					} 
					else if (InputController.getTouch(i))
					{ 
						// While dragging, the old target loses its highlight unless it is
						// controlTarget, and target is cleared. Only a character under the finger
						// in this frame stays targeted, so releasing over ground gives a move.
						if (target) {
							if(!controlTarget || controlTarget != target ){
								target.SetSelected(-1);
							}
						}
						target = null;
						if (hit.collider.name.Equals ("FingerCollider")) {
							SetColliderSelect(hit.collider);
						}
					}
					
					else if (InputController.getTouchUp(i))
					{	
						if (PressGUI) {
							PressGUI = false;
						} else {
							if (target != null) {
								// Release acts on the highlight the target got in
								// SetColliderSelect.
								switch (target.GetSelected ()) {
								case SEL.ME:
									if (controlTarget != target) {
										if (controlTarget != null) {
											controlTarget.SetSelected (SEL.NONE);
											controlTarget = target;
										} else {
											controlTarget = target;
										}
										
										GUICamera.ShowGUI (CONTROL.SKILL, target);
										
										ButtonSelectAll.SetButtonsIcon ();
									}
									
									break;
								case SEL.ENEMY:
									// Every SEL.ME character whose AI counts the target's legion
									// as an enemy attacks it.
									for (int j =0; j < ChaData.charaControls.Length; j++) {
										if (ChaData.charaControls[j].GetSelected () == SEL.ME && ChaData.charaControls[j].AI.IsEnemy(target.charaLegion)) {
											ChaData.charaControls [j].ActionAttack (target);
										}
									}
									break;
								}
							} else {
								// moveOneTime limits the move marker to one per release, destroyed
								// after 2 s, however many characters move.
								bool moveOneTime = true;
								for (int j =0; j < ChaData.charaControls.Length; j++) {
									if (ChaData.charaControls[j].GetSelected () == SEL.ME) {
										ChaData.charaControls [j].ActionMove (hit.point);
										if (moveOneTime) {
											moveOneTime = false;
											Destroy (EffectManager.Show (EFFECT.MOVE, hit.point).gameObject,
										        2f);
										}
									}
								}
								
								// controlTarget is also ordered to the point, a second time if it
								// was still SEL.ME in the loop above.
								if (controlTarget != null) {
									controlTarget.ActionMove (hit.point);
									if (moveOneTime) {
										moveOneTime = false;
										Destroy (EffectManager.Show (EFFECT.MOVE, hit.point).gameObject, 
									    2f);
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// With control off, the first touch that misses the GUI ends the whole Update.
				return;
			}
		}
	}
	
	/// <summary>
	/// Takes the character from a FingerColliderPoint, or else from the collider's fourth parent.
	/// An own-legion character clears all selections, including controlTarget and the skill GUI,
	/// and is marked SEL.ME. Otherwise, if anything is selected, it is marked SEL.ENEMY when
	/// controlTarget's AI or, with no controlTarget, ChaData.IsPlayerEnemy counts its legion as an
	/// enemy.
	/// </summary>
	public void SetColliderSelect(Collider collider)
	{
		FingerColliderPoint point = collider.gameObject.GetComponent<FingerColliderPoint>();
		if(point != null){
			target = point.tar;
		}
		else{
			target = collider.transform.parent.parent.parent.parent.GetComponent<CharaControl> ();
		}
		
		if (target != null && target.charaLegion == PlayerData.playerID)
		{
			SelectAll (SEL.NONE);
			target.SetSelected (SEL.ME);
		} 
		else if (isCharaSelected ()) {
			if (controlTarget != null) {
				if (controlTarget.AI.IsEnemy (target.charaLegion)) {
					target.SetSelected (SEL.ENEMY);	
				}
			}	
			else if (ChaData.IsPlayerEnemy (target.charaLegion)) {
				target.SetSelected (SEL.ENEMY);
			}		
		}	
	}
	
	public bool isCharaSelected()
	{
		for (int i = 0; i < ChaData.charaControls.Length; i ++) {
			if (ChaData.charaControls [i].GetSelected () >= 0) {
				return true;
			}	
		}
		return false;
	}
	
	/// <summary>
	/// Unlike SelectAll in FingerControl, this leaves the line and GUISkill.Tar alone.
	/// </summary>
	public void SelectAll(int sel)
	{
		controlTarget = null;
		GUICamera.DisableGUI (CONTROL.SKILL);		
		
		for (int i = 0; i < ChaData.charaControls.Length; i++) {
			ChaData.charaControls [i].SetSelected (sel);
		}
	}
		
	/// <summary>
	/// tar indexes ChaData.charaControls.
	/// </summary>
	public void SelectTar(int tar)
	{
		SelectAll (SEL.NONE);
		
		controlTarget = ChaData.charaControls [tar];
		ChaData.charaControls [tar].SetSelected (SEL.ME);
		
		GUICamera.ShowGUI (CONTROL.SKILL, ChaData.charaControls [tar]);
		
		ButtonSelectAll.SetButtonsIcon ();
	}
		
	public void SetPCsControllable(bool controllable)
	{
		PCsControllable = controllable;
		
		GUINormalIcons.SetIcon (controllable);
	}
}
