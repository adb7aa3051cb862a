/*
 * Routes the first touch either to GUI buttons or to characters on the field. Update first
 * raycasts through the GUI camera; on a hit it forwards press, hold or release to a ButtonTrigger
 * and ends the frame. Otherwise it raycasts from the main camera with a layer mask chosen from the
 * current selection. Touch-down picks one of the player's own characters as controlTarget and
 * opens its skill GUI. Dragging draws a line from that character to the finger or to an opponent,
 * and release orders a move or an attack. The line, the move marker and the HP-bar marker are kept
 * in the scene and hidden by moving them away, not by disabling them.
 */
using UnityEngine;
using System.Collections;

public class FingerControl : MonoBehaviour
{
	/// <summary>
	/// Only this many touches are read per frame; the per-touch arrays are sized by it.
	/// </summary>
	private const int MultiTouch = 1;

	/// <summary>
	/// When true, move destinations and line ends are clipped at the first layer-27 collider by
	/// GetMovePoint.
	/// </summary>
	public static bool OffTarbyC = false;

	public static bool isHitBright = true;
	public static bool isHitEffect = true;

	/// <summary>
	/// Set by a touch-down on the GUI. A release over the field while it is set only clears it, so
	/// a touch that began on a button gives no order.
	/// </summary>
	public static bool PressGUI = false;

	/// <summary>
	/// firstTarget is the character a drag starts from and target the character under the finger;
	/// controlTarget outlives single touches as the current selection.
	/// </summary>
	private CharaControl[] firstTarget = new CharaControl[MultiTouch];
	private CharaControl[] target = new CharaControl[MultiTouch];
	private CharaControl controlTarget = null;
	private ButtonTrigger buttonTrigger = null;
	private bool PCsControllable = true;
	/// <summary>
	/// Counts SetHpBarSelected calls from HP bars during one frame.
	/// </summary>
	private int HpBarCount = 0;

	/// <summary>
	/// Becomes true once a drag has left its start. It switches the raycast mask from
	/// characters-plus-ground to the layers built from the dragged character's enemy types.
	/// </summary>
	private bool[] isOut = new bool[MultiTouch];

	private Transform MovePoint = null;
	private float movePointCountDown = 0f;

	public Transform Line;
	public Transform LineEnd;
	public GameObject LineEndSpot;
	public Renderer LineBrightPC;
	public Renderer LineBrightEnemy;
	public Renderer LineBrightMove;

	public Transform HPBarSelected;

	void OnDestroy()
	{
		controlTarget = null;
		if (firstTarget != null) {
			for (int i = 0; i < firstTarget.Length; i++) {
				firstTarget [i] = null;
			}
			firstTarget = null;
		}
		if (target != null) {
			for (int i = 0; i < target.Length; i++) {
				target [i] = null;
			}
			target = null;
		}
	}

	void Update()
	{

		// Reset here so the HP bars' LateUpdate calls later this frame can count up to the number
		// of characters.
		HpBarCount = 0;

		Ray ray;

		for (int i = 0; i < InputController.getTouchCount(STATE.MAIN); i++) {
			// Touches past MultiTouch are ignored.
			if (i >= MultiTouch) {
				break;
			}

			ray = GUICamera.getGuiCamera().ScreenPointToRay(InputController.getPosition(i));
			buttonTrigger = null;

			RaycastHit hit;
			// The GUI raycast has no mask, so any collider in front of the GUI camera takes the
			// touch before the field is checked.
			if (Physics.Raycast(ray, out hit))
			{
				ResetLine();
				
				// Drops the hover highlight of the last target unless it is the selected
				// character.
				if (target [i] != null && target [i] != controlTarget) {
					target [i].SetSelected (-1);
				}

				if (InputController.getTouchDown(i))
				{
					PressGUI = true;
					buttonTrigger = hit.collider.GetComponent<ButtonTrigger> ();
					if (buttonTrigger != null) {
						buttonTrigger.ButtonPress();
					}
				}
				else if (InputController.getTouch(i))
				{
					buttonTrigger = hit.collider.GetComponent<ButtonTrigger> ();
					if (buttonTrigger != null) {
						buttonTrigger.ButtonHold();
					}
				}
				else if (InputController.getTouchUp(i))
				{
					PressGUI = false;
					buttonTrigger = hit.collider.GetComponent<ButtonTrigger> ();
					if (buttonTrigger != null) {
						buttonTrigger.ButtonRelease();
					}
				}
				// Returns from Update itself, so no field handling happens in a frame that hits
				// the GUI.
				return;
			}
			else if (PCsControllable)
			{
				bool raycastTrue = false;
				ray = Camera.main.ScreenPointToRay(InputController.getPosition(i));

				// With no selection and no drag, only the player's own layer is hit, so a first
				// tap can only pick an own character.
				if (controlTarget == null && firstTarget [i] == null) {
					raycastTrue = Physics.Raycast (ray, out hit, 25f, 1 << ChaData.PlayersLayer [PlayerData.playerID]);
				} else if (!isOut [i]) {
					raycastTrue = Physics.Raycast (ray, out hit, 25f, ChaData.ChaLayerPlusGround);
				} else if (firstTarget [i] != null) {
					int AllMask = 1 << 28;
					// Each negative enemy-type ID adds layer 25, every other one adds the player's
					// layer; e.g. enemyType {-1, 2} gives (1<<28) | (1<<25) | (1<<player layer).
					for (int j = 0; j < firstTarget[i].AI.enemyType.Length; j++) {
						int enemyTypeID = firstTarget [i].AI.enemyType [j];
						if (enemyTypeID < 0) {
							AllMask |= 1 << 25;
						}
						else{
							AllMask |= 1 << ChaData.PlayersLayer [PlayerData.playerID];
						}
					}
					raycastTrue = Physics.Raycast (ray, out hit, 25f, AllMask);
				} else {
					// Here firstTarget is null, so the first test guarantees controlTarget is set
					// and can be read safely.
					int AllMask = 1 << 28;
					for (int j = 0; j < controlTarget.AI.enemyType.Length; j++) {
						int enemyTypeID = controlTarget.AI.enemyType [j];
						if (enemyTypeID < 0) {
							AllMask |= 1 << 25;
						}
						else{
							AllMask |= 1 << ChaData.PlayersLayer [PlayerData.playerID];
						}
					}
					raycastTrue = Physics.Raycast (ray, out hit, 25f, AllMask);
				}

				if (raycastTrue)
				{

					if (InputController.getTouchDown(i))
					{
						target [i] = null;
						firstTarget [i] = GetSelect (hit.collider);
						
						if (firstTarget [i] != null) {
							// Characters of other legions are discarded, so only the player's own
							// characters can start a drag.
							if (firstTarget [i].charaLegion != PlayerData.playerID) {
								firstTarget [i] = null;
							} 
						}

						// Tapping a different own character moves the selection: the old one is
						// cleared, and the new one is marked and gets the skill GUI.
						if (firstTarget [i] != null && controlTarget != firstTarget [i]) {
							if (controlTarget != null){
								controlTarget.SetSelected (SEL.NONE);
							}
							firstTarget [i].SetSelected(SEL.ME, true);
							controlTarget = firstTarget [i];
							GUICamera.ShowGUI(CONTROL.SKILL, firstTarget [i]);
						}
						
						// A tap on ground or on an opponent while something is selected starts a
						// drag from the current selection.
						if (firstTarget [i] == null && controlTarget != null)
						{
							isOut [i] = true;

							firstTarget [i] = controlTarget;
							
							SetLine (controlTarget.trans.position, controlTarget.SelectSize.x, hit.point, 0f, true);
						}

					}
					else if (InputController.getTouch(i))
					{

						// A dead drag origin stops the line from being drawn.
						if (firstTarget [i] != null && !firstTarget [i].isDead) {
							target [i] = GetSelect (hit.collider, target [i]);
						
							// Over ground the line runs to the hit point; the break leaves the
							// touch loop, which handles a single touch anyway.
							if (target [i] == null) {
								isOut [i] = true;
								
								SetLine (firstTarget [i].trans.position,
							        firstTarget [i].SelectSize.x,
							        hit.point,
							        0f, 
							        (firstTarget [i].GetSelected() > SEL.NONE ? true : false));
								break;
							}
						
							if (target [i] != firstTarget [i]) {
								isOut [i] = true;
								
								// A line is drawn only to a character the dragged one's AI counts
								// as an enemy; the highlight is SEL.ME for the player's legion and
								// SEL.ENEMY for any other.
								if (firstTarget [i].AI.IsEnemy (target [i].charaLegion)) {
									SetLine (firstTarget [i].trans.position,
								         firstTarget [i].SelectSize.x,
								         target [i].trans.position,
								         target [i].SelectSize.x, 
								         (firstTarget [i].GetSelected() > SEL.NONE ? true : false));
									
									if (target [i].charaLegion == PlayerData.playerID) {
										target [i].SetSelected (SEL.ME);
									} else {
										target [i].SetSelected (SEL.ENEMY);
									}
								}
								break;
							}
						} else {
							ResetLine ();
						}
					}
						
					else if (InputController.getTouchUp(i))
					{
						ResetLine();

						if (PressGUI) {
							PressGUI = false;
						} else {
							if(firstTarget [i] == null){
								continue;
							}
							else{
								// Clearing isOut returns the next press to the narrower
								// characters-plus-ground mask.
								isOut [i] = false;
								
								target [i] = GetSelect (hit.collider, target [i]);
									
								// A release over ground orders a move and shows the marker; with
								// OffTarbyC set, the point is first clipped at a wall.
								if (target [i] == null) {
									Vector3 movePoint;
									if(OffTarbyC){
										movePoint = GetMovePoint (firstTarget [i].trans.position,
									        firstTarget [i].SelectSize.x,
									        hit.point);
									}else{
										movePoint = hit.point;
									}
									firstTarget [i].ActionMove(movePoint);
									SetMovePoint(movePoint);
									firstTarget [i] = null;
								} else {
								
									// A release on another character attacks it only if
									// firstTarget's AI counts its legion as an enemy. Releasing on
									// the start character or a non-enemy just ends the drag and
									// keeps the selection.
									if (target [i] != firstTarget [i]) {
										target [i].SetSelected (SEL.NONE);
										if (firstTarget [i].AI.IsEnemy (target [i].charaLegion)) {
											firstTarget [i].ActionAttack (target [i]);
											firstTarget [i] = null;
											continue;
										}
									}
										
									firstTarget [i] = null;
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Called from each own character's HPBar.LateUpdate. Only the call that brings the count to
	/// charaControls.Length places the marker, e.g. the third call when there are three characters.
	/// </summary>
	public void SetHpBarSelected()
	{
		HpBarCount++;
		if (HpBarCount == ChaData.charaControls.Length) {
			if (controlTarget != null && 
			    controlTarget.hpBar != null && 
			    controlTarget.hpBar.WhiteBar != null)
			{
				Transform HpBarTrans = controlTarget.hpBar.WhiteBar.transform;
				// Puts the marker 3.5 units below the selected character's white bar, along the
				// bar's own up axis, with the bar's rotation.
				HPBarSelected.position = HpBarTrans.position + HpBarTrans.rotation * Vector3.up * -3.5f;
				HPBarSelected.rotation = HpBarTrans.rotation;
			}
			else{
				ResetHpBarSelected();
			}
		}
	}
	
	public void ResetHpBarSelected()
	{
		// Hides the marker by moving it to (50, 50, 50).
		HPBarSelected.position = Vector3.one * 50f;
	}

	/// <summary>
	/// The marker is created once and reused. A new move while a countdown runs only resets the
	/// timer to 1.5, so the marker stays visible 1.5 s after the last move without a second
	/// coroutine.
	/// </summary>
	void SetMovePoint(Vector3 point)
	{
		if (MovePoint == null) {
			MovePoint = EffectManager.Show (EFFECT.MOVE, point);
		}

		MovePoint.position = point;
		
		if(movePointCountDown <= 0f){
			MovePoint.gameObject.SetActive(true);
			StartCoroutine(CountDown());
		}
		movePointCountDown = 1.5f;
	}

	/// <summary>
	/// Counts the timer down once per frame by frame time, then hides the marker.
	/// </summary>
	IEnumerator CountDown()
	{
		movePointCountDown = 1.5f;
		while(movePointCountDown > 0f){
			movePointCountDown -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		MovePoint.gameObject.SetActive(false);
	}
	
	public CharaControl GetSelect(Collider collider)
	{
		return GetSelect (collider, null);
	}

	/// <summary>
	/// Returns a character only for a collider named "FingerCollider" that carries a
	/// FingerColliderPoint. The previous target passed as clean loses its highlight unless it is
	/// the selection or the same character.
	/// </summary>
	public CharaControl GetSelect(Collider collider, CharaControl clean)
	{		
		if (collider.name.Equals ("FingerCollider")) {
			FingerColliderPoint point = collider.gameObject.GetComponent<FingerColliderPoint>();
			if(point != null){
				if(clean != null && clean != controlTarget && clean != point.tar){
					clean.SetSelected(SEL.NONE);
				}
				return point.tar;
			}
		} else {
			if(clean != null && clean != controlTarget){
				clean.SetSelected(SEL.NONE);
			}
		}
		return null;
	}
	
	/// <summary>
	/// The start is pushed out 0.75 * FromWidth when selected, and a character end is pulled back
	/// 0.57 * ToWidth. E.g. From (0,0,0), To (10,0,0), widths 2 and 1 give From (1.5,0,0), To
	/// (9.43,0,0), and a line length of 7.93.
	/// </summary>
	public void SetLine(Vector3 From, float FromWidth, Vector3 To, float ToWidth, bool isFromSelected)
	{
		if (isFromSelected) {
			From += Vector3.Normalize (To - From) * FromWidth * 0.75f;
		}

		if (ToWidth > 0f) {
			To += Vector3.Normalize (From - To) * ToWidth * 0.57f;

			SetSpot(true);
		}
		else if(OffTarbyC){
			
			To = GetMovePoint (From, FromWidth, To);

			SetSpot(false);
		}
		else{
			SetSpot(false);
		}
		
		Line.position = From;
		Line.LookAt (To);
		// LineEnd sits on Line's local z axis, so its z is the drawn length.
		LineEnd.localPosition = new Vector3 (0, 0, Vector3.Distance (From, To));
	}
	
	/// <summary>
	/// Sweeps a sphere of radius FromWidth from From toward To against layer 27. On a hit it
	/// returns the point at the hit distance along that direction; otherwise it returns To.
	/// </summary>
	public Vector3 GetMovePoint(Vector3 From, float FromWidth, Vector3 To)
	{
		RaycastHit hit;
		bool hitWall = Physics.SphereCast (From, FromWidth * 1f, To - From, out hit, Vector3.Distance (From, To), 1 << 27);

		if (hitWall) {
			return From + Vector3.Normalize (To - From) * hit.distance;
		} else {
			return To;
		}
	}
	
	public void ResetLine()
	{
		// Vector3.left * -200 is (200, 0, 0), which moves the line out of view instead of
		// disabling it.
		Line.position = Vector3.left * -200f;
	}

	/// <summary>
	/// isSpot is true when the line ends on a character. The end spot and move glow appear only for
	/// ground ends.
	/// </summary>
	void SetSpot(bool isSpot){
		LineEndSpot.SetActive (!isSpot);

		LineBrightMove.enabled = !isSpot;

		// A Priest drag uses the PC glow; every other job uses the enemy glow. firstTarget[0] is
		// set by Update before each SetLine call.
		if( firstTarget [0].job == ChaData.Job.Priest ){			
			LineBrightEnemy.enabled = false;
			LineBrightPC.enabled = isSpot;
		}else{					
			LineBrightEnemy.enabled = isSpot;
			LineBrightPC.enabled = false;
		}
	}
	
	/// <summary>
	/// True if any character's selection value is 0 or more.
	/// </summary>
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
	/// Clears controlTarget, the line, the skill GUI and GUISkill.Tar, then gives every character
	/// the same selection value.
	/// </summary>
	public void SelectAll(int sel)
	{
		controlTarget = null;
		ResetLine ();
		GUICamera.DisableGUI(CONTROL.SKILL);
		GUISkill.Tar = null;

		for (int i = 0; i < ChaData.charaControls.Length; i++) {
			ChaData.charaControls [i].SetSelected (sel);
		}
	}
	
	/// <summary>
	/// tar indexes ChaData.charaControls; that character becomes the only selection and gets the
	/// skill GUI.
	/// </summary>
	public void SelectTar(int tar)
	{
		SelectAll (SEL.NONE);
			
		controlTarget = ChaData.charaControls [tar];
		ChaData.charaControls [tar].SetSelected (SEL.ME, true);
			
		GUICamera.ShowGUI (CONTROL.SKILL, ChaData.charaControls [tar]);
		
		ButtonSelectAll.SetButtonsIcon ();
	}
		
	public void SetPCsControllable(bool controllable)
	{
		// While disabled, Update skips the field branch but GUI buttons still work; the HP marker
		// is hidden.
		if (!controllable) {
			ResetHpBarSelected ();
		}
		PCsControllable = controllable;
		
		GUINormalIcons.SetIcon (controllable);
	}
	
}
