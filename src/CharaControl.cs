/*
 * Drives one combat character: base stats (STA_ fields) are copied into live stats (GAME_ fields)
 * by ResetChara, and each Update runs a small state machine held in actionNow (idle, attack, move,
 * skill, dead, story), but only while isControlable is true. Attacking walks the character toward
 * actionTarget until CheckAtkRange passes, then starts the subclass attack coroutines on a
 * cooldown. Skills are armed by ActionSkill, shown through the subclass UseSkillEffect, fired by
 * StartGoSkill and closed by SkillEnd, which returns the state to attack or idle. SetSelected sets
 * growth rates that UpdateSelectSize applies to the selection rings every frame. Death either
 * destroys the object after deadTime or, when hero revive is on and the legion is 0, runs the
 * revive flow.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Subclasses supply setup, hit handling, regeneration, push-back, the attack and skill coroutines
/// and the death message. The shared code here expects trans, Ani, selectGreen, selectRed and both
/// fingerCollider entries to be assigned before Update or ResetChara runs.
/// </summary>
public abstract class CharaControl : MonoBehaviour
{
	/// <summary>
	/// Added to StateControl.ClearEXP when this character dies with isNormalDead set.
	/// </summary>
	public int exp = 0;

	/// <summary>
	/// The numeric order of these states matters: ActionAttack acts at once only below actionSkill,
	/// ActionMove accepts only values up to actionMove, and ChangeActionTargetDelay waits while the
	/// value is actionSkill or higher.
	/// </summary>
	public const int actionIdle = 0; 
	public const int actionAttack = 1; 
	public const int actionMove = 2;
	public const int actionSkill = 3;
	public const int actionDead = 4;
	public const int actionStory = 5;

	public bool isSet = false;
	
	/// <summary>
	/// Codes for HitPlusCondition: CON_Paralysis freezes the Animation component for 5 s, and
	/// CON_Paralysis10 forces idle for 10 s.
	/// </summary>
	public const int CON_Paralysis = 0;
	public const int CON_Paralysis10 = 1;

	//not reset
	public string charaName = string.Empty;
	public int level = 1; 
	/// <summary>
	/// Compared with 0 in ActionDead and with PlayerData.playerID in ActionSkill, and used as the
	/// key for SkillReceiverDefault's playing-skill flag.
	/// </summary>
	public int charaLegion = -2; 
	public bool isControlable = false;
	public bool isInvincible = false;
	public bool isAction = false; 
	public bool isDead = false;
	/// <summary>
	/// Seconds between death and destruction of the game object and of LongRangeShotEffect.
	/// </summary>
	public float deadTime = 2f;
	public bool isGod = false;
	/// <summary>
	/// PlayDeathAnimation waits while this is true before it stops the skills.
	/// </summary>
	public bool isGodStatus = false;
	public bool isDestroyOnDead = true;
	public Transform trans;
	/// <summary>
	/// ShowDamage draws numbers 0.3 + 2 × centerHeight above the position; for example, 0.8 gives a
	/// height of 1.9.
	/// </summary>
	public float centerHeight;
	/// <summary>
	/// Local offset that CheckAtkRange rotates by the target's rotation to find the target's world
	/// collider center.
	/// </summary>
	public Vector3 colliderCenter;
	
	//modified
	public float GAME_MaxHp;
	/// <summary>
	/// Live values restored from the STA_ fields by ResetChara. GAME_ASpd is the number of seconds
	/// between attack starts, and GAME_Crit is a chance compared with Random.Range(0, 0.999).
	/// </summary>
	public float GAME_Hp;
	public float GAME_Atk;
	public float GAME_Def;
	public float GAME_ASpd;
	public float GAME_ARange;
	public float GAME_Crit;
	public float GAME_CritD;
	public float GAME_Reg;
	public float GAME_DR;
	public float GAME_Pow;
	public float GAME_Wgt;
	public float GAME_DrainBlood;
	public bool canMoveAttack;
	
	public ChaData.Job job;
	
	//set round
	public int STA_MaxHp;
	public float STA_Atk;
	public float STA_Def;
	public float STA_ASpd;
	public float STA_ARange;
	/// <summary>
	/// ResetChara divides this by 80; for example, 400 gives a GAME_MSpd of 5 units per second.
	/// </summary>
	public float STA_MSpd;
	public float STA_Crit;
	public float STA_CritD;
	public float STA_Reg;
	public float STA_Pow;
	public float STA_Wgt;
	public float STA_DrainBlood;
	
	//compent
	public AIDefault AI;
	public ChaSoundController sound;
	public Animation charaAnimation;
	public CapsuleCollider charaCollider; 
	public ChaColliderAutoOffset BSPCollider; 
	public Rigidbody ChaRigid;
	public HPBar hpBar;
	public CharaAnimation Ani;
	
	//action now
	private int actionNow = actionStory;
	/// <summary>
	/// Time.time of the last attack start; the next attack may begin at atkCoolTime + GAME_ASpd.
	/// </summary>
	private float atkCoolTime = 0f;
	private float skillCastTime = 0f;
	/// <summary>
	/// Kept so that ActionMove and ActionDead can stop an attack coroutine that is still running.
	/// </summary>
	private Coroutine attackRoutine = null;
	public CharaControl actionTarget;
	public Vector3 moveTarget;
	/// <summary>
	/// Seconds spent in a row moving less than the threshold in isMoveNormalDis; CheckMoveStop ends
	/// movement at 0.05.
	/// </summary>
	private float stuckTime = 0;
	/// <summary>
	/// The shot coroutines aim at this rather than at actionTarget.
	/// </summary>
	public CharaControl _preActionTarget;
	public float hitEffectDelay = 0f;
    public float atkAniLength = 0f;
	/// <summary>
	/// Awake replaces this with a two-element array; CheckMoveStop shifts entry 0 into entry 1 each
	/// call.
	/// </summary>
	public Vector3[] prePos = new Vector3[10];
	
	public Transform LongRangeShotEffect;
	public bool isBack = false;
	
	/// <summary>
	/// -1 means no skill is armed; otherwise it is an index into Skills.
	/// </summary>
	public int skillReadyNum = -1;
	private Transform SkillReadyEffect;
	
	public float colliderRadius = 0.1f;
	
	//mov
	private const float lightMatNum = 0.9f;
	public Transform selectGreen;
	public Transform selectRed;
	public Vector3 SelectSize;
	public GameObject[] fingerCollider = new GameObject[2];
	/// <summary>
	/// Distance to the move target left at the end of the previous Move call. Move compares the
	/// next distance with it to tell whether pushing against a wall is taking the character farther
	/// away; the large start value keeps the first comparison from passing.
	/// </summary>
	private float PreMoveLeft = 99999f;
	
	//Mesh
	public SkinnedMeshRenderer SkinnedRenderer;
	/// <summary>
	/// Highlight tint; the unhighlighted material color is Color.gray.
	/// </summary>
	private static Color LightColor = new Color(lightMatNum, lightMatNum, lightMatNum, 1f);
	private static Color HitColor = new Color(0.9f, 0.1f, 0.1f, 1f);
	/// <summary>
	/// Set while SetMatAniPingPong runs, so LightMatAni and HitMatAni do not start an overlapping
	/// fade.
	/// </summary>
	private bool isBright = false;
	/// <summary>
	/// -1 not selected, 0 targeting (green ring), 1 targeted (red ring), as handled in SetSelected.
	/// </summary>
	private int selected = -1;
	/// <summary>
	/// Base color that the ping-pong fade starts from and returns to.
	/// </summary>
	private Color ColorNow = Color.gray;
	//move speed
	public float GAME_MSpd = 5f;
	//Skill make
	public float hurtSoundPercent = 100f;
	
	public GameObject GMBox;
	/// <summary>
	/// Static, so the cube prefab is loaded from Resources once and shared by every character.
	/// </summary>
	private static GameObject DefaultGMBox = null;
	public static bool DrawGMStatus;
	public static bool ShowFCBox = false;
	
	//skill
	public SkillData[] Skills = new SkillData[SkillManager.Total_Skill_Num]{null, null, null};
	public int[] SkillID = new int[0];
	
	public abstract bool SetChara(GoodGuy cha, Animation ani, bool resetData, ChasDefault links);
	public abstract bool SetChara(BadGuy cha, Animation ani, bool resetData, ChasDefault links);
	
    private void Awake()
    {
        // Replaces the ten-slot array, so ResetChara fills two slots and CheckMoveStop works on
        // indices 0 and 1.
        prePos = new Vector3[2];
    }

    public void ResetChara()
    {
		ResetChara(true);
    }

    /// <summary>
    /// Restores live stats and clears the action state and selection visuals. UseItemMallToRevive
    /// calls it with false when bringing a character back.
    /// </summary>
    public void ResetChara(bool needTest)
    {
		for (int x = 0; x < prePos.Length; x++) {
			prePos[x] = trans.position;
		}
		
		// The chained assignment sets both the maximum and the current HP to STA_MaxHp.
		GAME_MaxHp = GAME_Hp = STA_MaxHp;
		GAME_Atk = STA_Atk;
		GAME_Def = STA_Def;
		GAME_ASpd = STA_ASpd;
		GAME_ARange = STA_ARange;
		GAME_MSpd = STA_MSpd / 80;
		GAME_Crit = STA_Crit;
		GAME_CritD = STA_CritD;
		GAME_Reg = STA_Reg;
		GAME_Pow = STA_Pow;
		GAME_Wgt = STA_Wgt;
		GAME_DrainBlood = STA_DrainBlood;
		GAME_DR = 0;
		
		// isShowUseSkillEffect is static, so clearing it here clears it for every character.
		isGod = isShowUseSkillEffect = isBack = isDead = isAction = false;
		actionTarget = null;
		moveTarget = trans.position;
		atkCoolTime = 0;
		skillReadyNum = -1;
		// Sets idle without touching isControlable, so a character that could not be controlled
		// before still cannot be.
		actionNow = 0;
		
		if (Ani != null) { Ani.AnimationIdle(); }
		if (Ani != null) { Ani.SetAttackAnimationSpeed(); }
		
		// Removes a ready marker left over from a skill that was armed but had no target.
		if (SkillReadyEffect != null) { Destroy(SkillReadyEffect.gameObject); }
		SkillReadyEffect = null;
		
		// An unset ring size falls back to 1.7; UpdateSelectSize then grows the rings from scale 0
		// toward this size.
		if (SelectSize == Vector3.zero) {
			SelectSize = Vector3.one * 1.7f;
		}
		selectGreen.gameObject.SetActive(false);
		selectRed.gameObject.SetActive(false);
		selectGreen.localScale = Vector3.zero;
		selectRed.localScale = Vector3.zero;
		selectGreenS = 0;
		selectRedS = 0;
		
		
		// The two GM status texts are static and are created once for all characters. The black
		// copy sits 0.05 units off the white one on the right and up axes and 0.1 on the forward
		// axis, so the same text shows twice in two colors.
		if (GMCommand.GMCommandEnabled) {
			if (GMStatius[0] == null) {
				GMStatius[0] = GUINum.DrawNumBig(string.Empty, GUICamera.getGuiCamera().transform.position + Vector3.right * 3.05f + Vector3.up * 10.05f + 
																							Vector3.forward * 2.1f, GUICamera.getGuiCamera().transform.rotation, 0, -1, Color.black);
				GMStatius[0].anchor = SpriteText.Anchor_Pos.Left_Top;
				GMStatius[1] = GUINum.DrawNumBig(string.Empty, GUICamera.getGuiCamera().transform.position + Vector3.right * 3f + Vector3.up * 10f + 
																							Vector3.forward * 2f, GUICamera.getGuiCamera().transform.rotation, 0, -1, Color.white);
				GMStatius[1].anchor = SpriteText.Anchor_Pos.Left_Top;
			}
		}
    }

    public void SetSkill()
    {
		SetSkill(Skills, true);
    }

    /// <summary>
    /// Deactivates every non-null skill object and, for skills that carry a SkillManager, points
    /// its bone references at the matching transforms of the GoodGuyBodyLocation on the animation
    /// object. When the body location is missing, the skill is still deactivated but gets no bones.
    /// </summary>
    public void SetSkill(SkillData[] skill, bool SetMesh)
    {
		GoodGuyBodyLocation bodyLocation = charaAnimation.gameObject.GetComponent<GoodGuyBodyLocation>();
		
		if (SetMesh)
		{
			SkinnedRenderer = bodyLocation.SkinnedMeshPos;
		}
		
		foreach (SkillData skillNow in skill)
		{
			if (skillNow == null) { continue; }
			
			skillNow.gameObject.SetActive(false);

			SkillManager sm = skillNow.GetComponent<SkillManager>();
			if (sm != null)
			{
				if (bodyLocation == null) { continue; }
				if (bodyLocation.bip01 != null) { sm.bip01 = bodyLocation.bip01.gameObject; }
				if (bodyLocation.head != null) { sm.head = bodyLocation.head.gameObject; }
				if (bodyLocation.leftHand != null) { sm.leftHand = bodyLocation.leftHand.gameObject; }
				if (bodyLocation.rightHand != null) { sm.rightHand = bodyLocation.rightHand.gameObject; }
			}
		}
		
		// Moves the first finger collider to the character's current position.
		fingerCollider[0].transform.position = trans.position;
    }

    public void SetRenderer()
    {
		GoodGuyBodyLocation bodyLocation = charaAnimation.gameObject.GetComponent<GoodGuyBodyLocation>();
		SkinnedRenderer = bodyLocation.SkinnedMeshPos;
    }
	
	public void SetSelctMarkDisable()
	{
		selectGreen.gameObject.SetActive(false);
		selectRed.gameObject.SetActive(false);
		selectGreen.localScale = Vector3.zero;
		selectRed.localScale = Vector3.zero;
		selectGreenS = 0;
		selectRedS = 0;
	}
	
	/// <summary>
	/// Matches children by exact name: the two rings and the shadow get their x and z scales set to
	/// radius. The rings are hidden and the shadow is shown.
	/// </summary>
	public void SetSelectMark(float radius)
	{
		foreach (Transform child in trans)
		{
			if (child.name.Equals("SelectGreen"))
			{
				selectGreen = child;
				selectGreen.localScale = new Vector3(radius, 1f, radius);
				selectGreen.gameObject.SetActive(false);
				// Sets the world rotation to identity so the ring lies flat whatever the
				// character's rotation is.
				selectGreen.rotation = Quaternion.identity;
				continue;
			}
			
			if (child.name.Equals("SelectRed"))
			{
				selectRed = child;
				selectRed.localScale = new Vector3(radius, 1f, radius);
				selectRed.gameObject.SetActive(false);
				selectRed.rotation = Quaternion.identity;
				continue;
			}
			
			if (child.name.Equals("Shadow"))
			{
				child.localScale = new Vector3(radius, 1f, radius);
				child.gameObject.SetActive(true);
			}
		}
	}
	
	public void SetSelctMarkRotation()
	{
		selectGreen.rotation = Quaternion.identity;
		selectRed.rotation = Quaternion.identity;
	}
	
	public void SetAllCollider(bool active)
	{
		charaCollider.enabled = active;
		fingerCollider[0].SetActive(active);
		fingerCollider[1].SetActive(active);
		BSPCollider.gameObject.SetActive(active);
		
		// Shows or hides the GM box again to match ShowFCBox after the collider change.
		SetShowFCBox();
	}

    private void Update()
    {
		// These two run even when the character cannot be controlled, so the rings keep animating
		// on a dead or paralysed character.
		SetGMStatus();
		
		UpdateSelectSize();
		
		if (!isControlable)
		{
			return;
		}
		
		switch (actionNow)
		{
			case actionIdle: //idle
				HPRegenerate();
				break;
			case actionAttack: //attack
				HPRegenerate();
				if (isAction)
				{//攻撃アクション中の場合
					return;
				}
				// When the target is lost or dead, the character drops to idle and does not search
				// for a new target.
				if (actionTarget == null || actionTarget.isDead)
				{//target to deat
					actionTarget = null;
					
					Ani.AnimationIdle();
					actionNow = actionIdle; return;
				}
				
				//valid
				if (!CheckAtkRange()) //not in range
				{
					//go to target
					if (trans.position.x > actionTarget.trans.position.x) 
					{
	                    // Heads for the side of the target that faces this character, offset along
	                    // x by both radii. For example, with this character at x = 5, the target
	                    // at x = 2 and radii 0.5 and 0.3, the destination is x = 2.8. Passing
	                    // false skips the stop checks, so the chase keeps going until the attack
	                    // range is reached.
	                    Move(actionTarget.trans.position + (Vector3.right * (actionTarget.colliderRadius + colliderRadius)), false);
					}
	                else
					{
	                    Move(actionTarget.trans.position - (Vector3.right * (actionTarget.colliderRadius + colliderRadius)), false);
					}
					
				}
				else
				{//in range
	                // For example, with GAME_ASpd 1.2 and the last attack at 10.0 s, the next
	                // attack may start at 11.2 s or later.
	                if (Time.time >= GAME_ASpd + atkCoolTime)
	                {
		                Ani.AnimationIdle();
						atkCoolTime = Time.time;
	                    // With GAME_Crit 0.25, about a quarter of the rolls pick the critical
	                    // animation.
	                    if (Random.Range(0f, 0.999f) < GAME_Crit)
	                    {
	                        attackRoutine = StartCoroutine(AttackAnimationCrit());
	                    }
	                    else
	                    {
	                        attackRoutine = StartCoroutine(AttackAnimation(false, -1));
	                    }
	                }
	                else
	                {
			            Ani.AnimationIdle();
	                    // While cooling down, the character keeps facing the target.
	                    trans.LookAt(actionTarget.trans.position);					
	                }
				}
				break;
			case actionMove: //move
				HPRegenerate();
				// Passing true enables the wall and stuck checks that end the move.
				Move(moveTarget, true);
				break;
			case actionSkill: //skill
				HPRegenerate();
				break;	
			case actionDead: //dead
				break;
			case actionStory: //story
				break;
		}
    }
	
	/// <summary>
	/// Requires actionTarget to be set. Compares the squared distance from this position to the
	/// target's world collider center with the square of GAME_ARange plus both radii. For example,
	/// a range of 2 with radii 0.5 and 0.5 gives 3, so the target is in range when the squared
	/// distance is at most 9.
	/// </summary>
	public bool CheckAtkRange()
	{
		float range = GAME_ARange + actionTarget.colliderRadius + colliderRadius;
		
		Vector3 Total = (actionTarget.trans.position + actionTarget.trans.rotation * actionTarget.colliderCenter) - trans.position;
		if (Vector3.SqrMagnitude(Total) > range * range)
		{//not in range
			return false;
		}
		else
		{//in range
			return true;
		}
	}
	
	/// <summary>
	/// Steps toward the point at 1.5 times the move speed and flattens y to 0, without changing the
	/// animation or actionNow. It does nothing when the point is within about 0.003 units, the
	/// square root of 0.00001.
	/// </summary>
	public void Move(Vector3 direction)
	{
		if ((direction - trans.position).sqrMagnitude <= 0.00001f)
		{//no move or move too little
			return;
 		}
		
		trans.position += Vector3.Normalize(direction - trans.position) * GAME_MSpd * Time.deltaTime * 1.5f;
		trans.position = new Vector3(trans.position.x, 0, trans.position.z);
	}
	
    /// <summary>
    /// Steps toward tar at GAME_MSpd and decides whether the move is finished. Arrival or a stop
    /// hands ranged jobs that are in range over to ActionAttack and sends everyone else to idle.
    /// </summary>
    public void Move(Vector3 tar, bool willStop)
    {
		if (isAction)
		{
			// During an action it only records the remaining distance plus 1, so the first wall
			// comparison after the action does not stop the move.
			PreMoveLeft = Vector3.Magnitude(tar - trans.position) + 1f;
			return;
		}
		Vector3 mov = Vector3.Normalize(tar - trans.position) * GAME_MSpd * Time.deltaTime;
		Vector3 TotalMove = tar - trans.position;
		// When this frame's step would overshoot, the character lands exactly on the target
		// instead.
		if (mov.magnitude > TotalMove.magnitude)
		{//reach target
			trans.position += TotalMove;
			Ani.AnimationIdle();
			
			//reach throw skill range
			if ((job == ChaData.Job.Priest || job == ChaData.Job.Magician 
				|| job == ChaData.Job.Archer || job == ChaData.Job.Princess)
				&& actionTarget != null && CheckAtkRange())
			{
				ActionAttack(actionTarget);
			}
			else
			{
				actionNow = actionIdle;
			}
		}
        else
        {
			//keep moving
			Ani.AnimationMove();
			
            trans.position += mov;
        }
		
		trans.position = new Vector3(trans.position.x, 0, trans.position.z);
		
		float TotalDis = Vector3.Magnitude(tar - trans.position);
		
		if (willStop)
		{
			// Stops when touching a wall while the distance grew since the last frame, or when
			// CheckMoveStop reports stuck or arrived. CheckMoveStop runs only when the wall test
			// fails, so prePos and stuckTime are not updated on frames where the wall test stops
			// the move.
			if ((isHitWall && PreMoveLeft < TotalDis) || CheckMoveStop(tar))
			{
				Ani.AnimationIdle();
				
				//reach throw skill range
				if ((job == ChaData.Job.Priest || job == ChaData.Job.Magician 
					|| job == ChaData.Job.Archer || job == ChaData.Job.Princess)
					&& actionTarget != null && CheckAtkRange())
				{
					ActionAttack(actionTarget);
				}
				else
				{
					actionNow = actionIdle;
				}
			}
		}

		// Stored for the next frame's wall comparison.
		PreMoveLeft = TotalDis;
    }
	
	public bool isMoveNormalDis()
	{
		// Measures against prePos[1], the position from two CheckMoveStop calls back, using a
		// threshold of 30 % of one frame's nominal step.
		if (Vector3.Distance(trans.position, prePos[1]) > GAME_MSpd * Time.deltaTime * 0.3f)
		{
			return true;
		}
		return false;
	}

	private bool CheckMoveStop(Vector3 tar)
	{
		if (!isMoveNormalDis())
		{
			stuckTime += Time.deltaTime;
		}
		else
		{
			stuckTime = 0;
		}
		prePos[1] = prePos[0];
		prePos[0] = trans.position;
		
		Vector3 Total = tar - trans.position;
		// The character counts as stopped after 0.05 s stuck, or when it stands exactly on the
		// target.
		if (stuckTime >= 0.05f || Vector3.SqrMagnitude(Total) <= 0f)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Spawns the effect at fromOff and flies it toward the target over distance × 100 / speed
	/// seconds; for example, distance 5 at speed 250 takes 2 s. Without a live _preActionTarget, it
	/// clears isAction and ends at once.
	/// </summary>
	public IEnumerator LongRangeShotAni(int effectID, Vector3 fromOff, Vector3 toOff, float speed)
    {	
        if (_preActionTarget == null || _preActionTarget.isDead)
        {
            isAction = false;	
			yield break;
		}
		
        float flyingTime = (Vector3.Distance(trans.position, _preActionTarget.trans.position) * 100) / speed;
        Transform arrow = EffectManager.Show(effectID, trans, fromOff, true);		
        arrow.LookAt(_preActionTarget.trans.position + toOff);		
        // The effect is told to expire 0.1 s after the flight time.
        arrow.SendMessage("SetTimer", flyingTime + 0.10f);
        float timenow = 0f;
		
		// The flight vector is fixed at launch, so the shot goes to where the target stood then,
		// not to where it moves.
		Vector3 Total = (_preActionTarget.trans.position + toOff) - arrow.position;
        while (timenow < flyingTime)
        {
            timenow += Time.deltaTime;
            if (arrow != null)
                arrow.position += Total * Time.deltaTime / flyingTime;
            yield return new WaitForEndOfFrame();
        }
		yield return new WaitForSeconds(-0.08f);
		sound.Play(1);
	}
	
	/// <summary>
	/// Same flight as the effect-ID version, but it reuses the LongRangeShotEffect transform and
	/// waits one frame before each step.
	/// </summary>
	public IEnumerator LongRangeShotAni(Vector3 fromOff, Vector3 toOff, float speed)
    {	
        if (_preActionTarget == null || _preActionTarget.isDead)
        {
            isAction = false;	
			yield break;
		}
		
        float flyingTime = (Vector3.Distance(trans.position, _preActionTarget.trans.position) * 100) / speed;
		
		LongRangeShotEffect.gameObject.SetActive(true);
		LongRangeShotEffect.position = trans.position + fromOff;
		LongRangeShotEffect.LookAt(_preActionTarget.trans.position + toOff);
		// DontRequireReceiver lets the effect lack a SetDisableTimer handler without an error.
		LongRangeShotEffect.SendMessage("SetDisableTimer", flyingTime, SendMessageOptions.DontRequireReceiver);
		
        float timenow = 0f;
		Vector3 Total = (_preActionTarget.trans.position + toOff) - LongRangeShotEffect.position;
        while (timenow < flyingTime)
        {
            yield return new WaitForEndOfFrame();
			timenow += Time.deltaTime;
			
			LongRangeShotEffect.position += Total * Time.deltaTime / flyingTime;
        }
		yield return new WaitForSeconds(-0.08f);
		sound.Play(1);
	}

	public IEnumerator LongRangeShotAniWithSPHitEffect(Vector3 fromOff, Vector3 toOff, float speed, int EffectID)
    {	
        if (_preActionTarget == null || _preActionTarget.isDead)
        {
            isAction = false;	
			yield break;
		}
		
        float flyingTime = (Vector3.Distance(trans.position, _preActionTarget.trans.position) * 100) / speed;
		
		LongRangeShotEffect.gameObject.SetActive(true);
		LongRangeShotEffect.position = trans.position + fromOff;
		LongRangeShotEffect.LookAt(_preActionTarget.trans.position + toOff);
		LongRangeShotEffect.SendMessage("SetDisableTimer", flyingTime, SendMessageOptions.DontRequireReceiver);
		
        float timenow = 0f;
		Vector3 Total = (_preActionTarget.trans.position + toOff) - LongRangeShotEffect.position;
        while (timenow < flyingTime)
        {
            yield return new WaitForEndOfFrame();
			timenow += Time.deltaTime;
			
			LongRangeShotEffect.position += Total * Time.deltaTime / flyingTime;
        }
		// Shows the hit effect on the target only if the target still exists when the flight ends.
		if (_preActionTarget != null)
		{
			EffectManager.Show(EffectID, _preActionTarget.trans);
		}
		yield return new WaitForSeconds(-0.08f);
		sound.Play(1);
	}

    /// <summary>
    /// The overloads all end in the target's Hit, with damage GAME_Atk × AtkPercent and push
    /// GAME_Pow × PowPercent along the normalized direction from this character to the target. For
    /// example, GAME_Atk 40 with AtkPercent 1.5 sends 60.
    /// </summary>
    public void Attack(float AtkPercent, float PowPercent)
	{
		// Rolls a critical hit against GAME_Crit and aims at the current actionTarget.
		Attack(AtkPercent, PowPercent, Random.Range(0f, 0.999f) < GAME_Crit ? true : false, GAME_CritD, actionTarget); 
	}
	
    public void Attack(float AtkPercent, float PowPercent, CharaControl tar, bool isCrit)
	{
		Attack(AtkPercent, PowPercent, isCrit, GAME_CritD, tar); 
	}

    public void Attack(float AtkPercent, float PowPercent, bool isCrit, float critD, CharaControl tar)
	{
		// A null target makes the attack do nothing.
		if (tar == null) { return; }
        tar.Hit(this, GAME_Atk * AtkPercent, GAME_Pow * PowPercent, Vector3.Normalize(tar.trans.position - trans.position), isCrit, critD);
	}

    public int GetActionNow()
    {
        return actionNow;
    }

    public abstract void HPRegenerate();

    public void HitPlusCondition(int type)
    {
		// Codes other than the two constants are ignored.
		switch (type)
		{
		case CON_Paralysis:
			StartCoroutine(Paralysis());
			break;
		case CON_Paralysis10://presetting time : 10f
			StartCoroutine(Paralysis10());
			break;
		}
    }

    /// <summary>
    /// Stops the Animation component for 5 s. At the end it switches the animation and control back
    /// on without checking what happened to the character in between.
    /// </summary>
    private IEnumerator Paralysis()
    {
		charaAnimation.enabled = false;
        isControlable = false;
        yield return new WaitForSeconds(5f);
		charaAnimation.enabled = true;
        isControlable = true;
    }

    private IEnumerator Paralysis10()
    {
		Ani.AnimationIdle();
        isControlable = false;
        yield return new WaitForSeconds(10f);
        isControlable = true;
    }

    public void Hit(CharaControl cha, float atkpower)
    {
        // A crit chance of 0 never passes the Random.Range(0, 0.999) < crit test, so this form
        // never crits and never pushes.
        Hit(cha, atkpower, 0f, Vector3.zero, 0f, 0f);
    }
	
	public abstract IEnumerator AttackAnimationCrit();
	
	public abstract IEnumerator AttackAnimation(bool isCrit, int step);
	
    public void Hit(CharaControl tar, float atkpower, float pushpower, Vector3 Angle, float crit, float critd)
    {
        // Turns a crit chance into a rolled true or false for the abstract overload.
        if (Random.Range(0f, 0.999f) < crit)
        {
            Hit(tar, atkpower, pushpower, Angle, true, critd);
        }
        else
        {
            Hit(tar, atkpower, pushpower, Angle, false, critd);
        }
    }

	public abstract void Hit(float atkpower);
	
	public abstract void Hit(CharaControl tar, float atkpower, float pushpower, Vector3 Angle, bool iscrit, float critd);
	
    public void ShowDamage(float num)
    {
		// Draws the number above the head, turned to the shared camera angle.
		GUINum.DrawNum(num, trans.position + Vector3.up *(0.3f + centerHeight * 2.0f), StateControl.CameraAngle, 1.2f, 1f);
    }

    /// <summary>
    /// Waits 0.05 s for the push to start moving the rigidbody. It then holds isAction while the
    /// speed stays above 8 % of GAME_MSpd (0.4 when GAME_MSpd is 5), which halts Update's attack
    /// branch and Move.
    /// </summary>
    public IEnumerator PushBack()
    {		
        yield return new WaitForSeconds(0.05f);
        while (ChaRigid.velocity.magnitude > GAME_MSpd * 0.08f)
        {
            isAction = true;
            yield return new WaitForEndOfFrame();
        }

        isBack = false; 
        isAction = false;
    }

	public abstract void PushBack(Vector3 TotalOffset);

    /// <summary>
    /// When one-skill-at-a-time is on and the skill just used needs a block (god skill slot 2 when
    /// isGod), releases the legion's playing-skill flag. It then disarms and returns to attacking
    /// if the target still has HP, or to idle if not.
    /// </summary>
    public void SkillEnd()
    {
		if (ButtonTest.OneSkillOneTime)
		{
			if (isGod)
			{
				if (SkillReceiverG.GodSkills[2].NeedBlock)
				{
					SkillReceiverDefault.SetPlayingSkill(charaLegion, false);
				}
			}
			else
			{
				if (skillReadyNum < Skills.Length && Skills[skillReadyNum].NeedBlock)
				{
					SkillReceiverDefault.SetPlayingSkill(charaLegion, false);
				}
			}
		}
		
		isInvincible = false;
		Ani.AnimationIdle();
		skillReadyNum = -1;
		
		if (actionTarget == null || actionTarget.GAME_Hp <= 0f)
		{
			actionNow = actionIdle; 
		}
		else
		{
            actionNow = actionAttack;
		}
    }

    /// <summary>
    /// From idle, attack or move, the new target is applied at once. From skill or any later state,
    /// it is applied by ChangeActionTargetDelay after the state drops.
    /// </summary>
    public void ActionAttack(CharaControl target)
    {
		if (!isControlable || target == null || target.isDead) { return; }
		
		if (actionNow < actionSkill)
		{//idle or attack or move
			// When this character is itself the selected one (state 0) and is not a priest, the
			// old target's selection mark is cleared.
			if (GetSelected() == 0 && job != ChaData.Job.Priest)
			{
				//previous selected target
				if (actionTarget != null)
				{
					actionTarget.SetSelected(-1);
				}
			}
			
			// With a skill armed, the clicked character becomes the skill target; an index out of
			// range or an empty slot disarms instead.
			if (skillReadyNum >= 0)
			{
				actionTarget = target;
				
				if (skillReadyNum >= Skills.Length || Skills[skillReadyNum] == null)
				{
					skillReadyNum = -1;
					if (SkillReadyEffect != null) { Destroy(SkillReadyEffect.gameObject); }
					print("skillReadyNum = " + skillReadyNum + ", Name = " + gameObject.name);
				}
				else
				{
					StartGoSkill(Skills[skillReadyNum], skillReadyNum);
				}
			}
			else
			{
				actionTarget = target;
				actionNow = actionAttack; 
				
				// A priest records the heal target instead of attacking it. This requires both
				// this character and the target to be PCControl, and refreshes the heal frame when
				// this character is the one shown by GUISkill.
				if (job == ChaData.Job.Priest)
				{
					int healTargetID = (target as PCControl).ChaID;
					ChaData.SetHealChaTarget((this as PCControl).ChaID, healTargetID);
					if (GUISkill.Tar == this)
					{
						GUISkill.SetHealFramePic(healTargetID);
					}
				}
			}
		}
		else
		{
			StopCoroutine("ChangeActionTargetDelay");
			StartCoroutine(ChangeActionTargetDelay(target));
		}
    }
	
	/// <summary>
	/// Polls every frame while the character is alive, in skill state or higher and AI is active.
	/// It then retries ActionAttack only if the character is still alive and AI is active.
	/// </summary>
	private IEnumerator ChangeActionTargetDelay(CharaControl target)
	{
		while (!isDead && actionNow >= actionSkill && AI.isActive)
		{
			yield return new WaitForEndOfFrame();
		}
		if (!isDead && AI.isActive)
		{
			ActionAttack(target);
		}
	}

    /// <summary>
    /// Accepted only from idle, attack or move. It cancels any running attack, clears isAction and
    /// resets PreMoveLeft so that the first frame of the new move cannot trip the wall stop.
    /// </summary>
    public void ActionMove(Vector3 pos)
    {		
        pos = new Vector3(pos.x, 0, pos.z);
        if (actionNow <= actionMove)
        {
            if (attackRoutine != null) { StopCoroutine(attackRoutine); attackRoutine = null; }
            isAction = false;
            PreMoveLeft = 99999;
            moveTarget = pos;
            actionNow = actionMove;
        }
    }
	
	public abstract void ActionDeadMessage(bool isNormalDead);

    /// <summary>
    /// Runs once per life because isDead guards re-entry. A normal death plays sound 4 and grants
    /// exp.
    /// </summary>
    public void ActionDead(bool isNormalDead = true)
    {
        if (isDead) { return; }
        if (attackRoutine != null) { StopCoroutine(attackRoutine); attackRoutine = null; }
        charaAnimation.enabled = true;
		
		if (isNormalDead)
		{
			sound.Play(4);
			
			StateControl.ClearEXP += exp;
		}
		
		if (AI != null) { AI.Go(false); }
		
		isDead = true;
		
        actionNow = actionDead;
        SetSelected(-1);
        if (charaCollider != null)
        {
            charaCollider.enabled = false;
        }
		
		// With hero revive on, status modifiers are removed first. Legion 0 then goes to
		// PlayDeathAnimation instead of being destroyed, and other legions get the same teardown
		// as when hero revive is off.
		if (VersionControl.Ver_HeroRevive)
		{
			ChaStatusModifier[] ChaStatusML = gameObject.GetComponents<ChaStatusModifier>();
			for (int i = 0; i < ChaStatusML.Length; i++)
			{
				ChaStatusML[i].DestroyModifier();
			}
			
			if (charaLegion == 0)
			{//myself
				StateControl.finger.SelectAll(-1);
				
				StartCoroutine(PlayDeathAnimation());
				
				if (GUISkill.Tar == this)
				{
					GUICamera.DisableGUI(2);
				}
			}
			else
			{
		        if (LongRangeShotEffect != null)
		        {
		            Destroy(LongRangeShotEffect.gameObject, deadTime);
		        }
		        SendMessage("ActionWhenDead", SendMessageOptions.DontRequireReceiver);
		        if (Ani != null)
		        {
		            Ani.AnimationDead();
		        }
				
		        for (int i = 0; i < Skills.Length; i++)
		        {
		            if (Skills[i] != null) { Skills[i].SendMessage("Stop", SendMessageOptions.DontRequireReceiver); Skills[i].gameObject.SetActive(false); }
		        }
				// Destroys the finger colliders now and the object after deadTime; otherwise it
				// only disables them so the object can stay.
				if (isDestroyOnDead)
				{
					if (fingerCollider.Length > 0) { Destroy(fingerCollider[0]); }
					if (fingerCollider.Length > 1) { Destroy(fingerCollider[1]); }
			        Destroy(gameObject, deadTime);
				}
				else
				{
					if (fingerCollider.Length > 0) { fingerCollider[0].SetActive(false); }
					if (fingerCollider.Length > 1) { fingerCollider[1].SetActive(false); }
				}
				
				
		        ActionDeadMessage(isNormalDead);
			}
		}
		else
		{
	        if (LongRangeShotEffect != null)
	        {
	            Destroy(LongRangeShotEffect.gameObject, deadTime);
	        }
	        SendMessage("ActionWhenDead", SendMessageOptions.DontRequireReceiver);
	        if (Ani != null)
	        {
	            Ani.AnimationDead();
	        }
			
	        for (int i = 0; i < Skills.Length; i++)
	        {
	            if (Skills[i] != null) { Skills[i].SendMessage("Stop", SendMessageOptions.DontRequireReceiver); Skills[i].gameObject.SetActive(false); }
	        }
			if (isDestroyOnDead)
			{
				if (fingerCollider.Length > 0 && fingerCollider[0] != null) { Destroy(fingerCollider[0]); }
				if (fingerCollider.Length > 1 && fingerCollider[1] != null) { Destroy(fingerCollider[1]); }
		        Destroy(gameObject, deadTime);
			}
			else
			{
				fingerCollider[0].SetActive(false);
				fingerCollider[1].SetActive(false);
			}
			
			
	        ActionDeadMessage(isNormalDead);
		}
    }

    /// <summary>
    /// Detaches from the parent, stops every skill and reissues a move to moveTarget, which applies
    /// only from idle, attack or move. It then drops collisions, destroys the object after 2 s and
    /// reports a non-normal death.
    /// </summary>
    public void Escape()
    {
        trans.parent = null;
        for (int i = 0; i < Skills.Length; i++)
        {
            if (Skills[i] != null) { Skills[i].SendMessage("Stop", SendMessageOptions.DontRequireReceiver); }
        }

		ActionMove(moveTarget);
        
        charaCollider.enabled = false;
        Destroy(fingerCollider[0]); Destroy(fingerCollider[1]);
        Destroy(gameObject, 2f);
		
        ActionDeadMessage(false);
    }

    public void ActionSkill(int num)
    {
		// Indexes Skills directly, so num must be within its bounds.
		ActionSkill(Skills[num], num);
    }

    /// <summary>
    /// Skips when control is off, when this legion is already playing a blocking skill in one-skill
    /// mode, or when the player's legion is still showing a skill effect. With nothing armed, it
    /// arms num. With a skill already armed, it switches only when that skill still waits for a
    /// target and is not playing, and sets the old skill's ReloadTimeNow to -1.
    /// </summary>
    public void ActionSkill(SkillData aSkill, int num)
    {
		if (!isControlable) { return; }
		
		if (ButtonTest.OneSkillOneTime && SkillReceiverDefault.GetPlayingSkill(charaLegion) && aSkill.NeedBlock) { return; }
		
		if (isShowUseSkillEffect && charaLegion == PlayerData.playerID) { return; }
		
        if (aSkill != null)
        {
	        if (skillReadyNum < 0)
	        {
	            skillReadyNum = num;
				aSkill.ReloadTimeNow = aSkill.ReloadTime;				
				StartCoroutine(UseSkillEffect(aSkill, num));
	        }
	        else
	        {
				if (skillReadyNum < Skills.Length && Skills[skillReadyNum].NeedTarget && actionNow != actionSkill)
				{
		            Skills[skillReadyNum].ReloadTimeNow = -1;
					skillReadyNum = num;
					aSkill.ReloadTimeNow = aSkill.ReloadTime;				
					StartCoroutine(UseSkillEffect(aSkill, num));
				}
	        }
        }
    }
	
    /// <summary>
    /// A skill that needs a target fires now only if a target exists; otherwise it shows the ready
    /// marker, effect 15, once.
    /// </summary>
    public void StartSkill(SkillData aSkill, int num)
    {
		
		if (aSkill.NeedTarget)
		{
			if (actionTarget != null)
			{
				StartGoSkill(aSkill, num);
			}
			else
			{
				if (SkillReadyEffect == null)
				{
			        SkillReadyEffect =  EffectManager.Show(15, trans);
				}
			}
		}
		else
		{
			StartGoSkill(aSkill, num);
		}
    }
	
    /// <summary>
    /// Sets the skill state, activates the skill object and its direct children, and then sends
    /// PrePlay, which is optional, and Play. Play is sent without DontRequireReceiver, so the skill
    /// object must handle it. The loop variable trans hides the field of the same name inside the
    /// loop.
    /// </summary>
    private void StartGoSkill(SkillData aSkill, int num)
    {
        Ani.AnimationIdle();
        actionNow = actionSkill; //skill

        aSkill.gameObject.SetActive(true); 
		foreach (Transform trans in aSkill.gameObject.transform)
		{
			trans.gameObject.SetActive(true);
		}
		
		// Only indices below SkillManager.Total_Skill_Num get the subclass response.
		if (num < SkillManager.Total_Skill_Num) { UseSkillResponse(num); }
		aSkill.SendMessage("PrePlay", SendMessageOptions.DontRequireReceiver);
		aSkill.SendMessage("Play");
		if (SkillReadyEffect != null) { Destroy(SkillReadyEffect.gameObject); }
	}
	
	public abstract IEnumerator UseSkillEffect(SkillData aSkill, int num);
	public abstract void UseSkillResponse(int num);
	
	/// <summary>
	/// Asks the AI for a target within 100 each frame while there is none and the state is below
	/// skill, then starts the skill if the character is still alive.
	/// </summary>
	private IEnumerator CheckTarget(SkillData aSkill, int num)
	{
		while (actionTarget == null && actionNow < actionSkill)
		{
			if (isDead) { yield break; }
			
			if (isControlable)
			{
				actionTarget = AI.GetTarget(100f);
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		if (!isDead)
		{
			StartGoSkill(aSkill, num);
		}
	}
	
    public void ActionStory(bool act)
    {
		Ani.AnimationIdle();
		
        if (act)
        {//story
            actionNow = actionStory;
        }
        else
        {
            actionNow = actionIdle;
        }
    }
	
	public void SetSelected(int sel)
	{
		SetSelected(sel, false);
	}

	/// <summary>
	/// Does nothing when sel matches the current value. Otherwise it sets ring rates of +12 or -12
	/// per second, so a ring grows from 0 to full in about 0.08 s. When targeted, the red ring
	/// starts at 0.7 at least; isSelect picks a pulsing highlight over a steady one for the green
	/// ring.
	/// </summary>
	public void SetSelected(int sel, bool isSelect)
	{
		if (selected == sel) {return; }
		selected = sel;
		switch (sel)
		{
			case -1: //default
				// The GM status text follows whichever character is in targeting state 0.
				ShowGMStatus = false;//for debug
				
				selectGreenAdd = -12;
				selectRedAdd = -12;
				break;
			case 0: //targeting
				ShowGMStatus = true;//for debug
				
		        if (!selectGreen.gameObject.activeInHierarchy)
		        {
		            selectGreen.gameObject.SetActive(true);
		            if (isSelect) { LightMatAni(); } 
		            else { SetLightMat(); }
		        }
				
				selectGreenAdd = 12;
				selectRedAdd = -12;
				break;
			case 1: //targeted
				if (selectRedS < 0.7f)
				{
					selectRedS = 0.7f;
				}
		        if (!selectRed.gameObject.activeInHierarchy)
		        {
		            selectRed.gameObject.SetActive(true);
		            SetLightMat();
		        }
				
				selectGreenAdd = -12;
				selectRedAdd = 12;
				break;
		}
	}
	
	/// <summary>
	/// Tints the mesh, stores the tint as the new base color and tells the HP bar to match.
	/// </summary>
	private void SetLightMat()
	{
		if (SkinnedRenderer == null) { return; }
		
		SkinnedRenderer.material.color = LightColor;
		ColorNow = LightColor;
		
        if (hpBar != null)
        {
			hpBar.SetLightMatHp(true);
        }
	}
	
	public void LightMatAni()
	{
		if (SkinnedRenderer == null || isBright) { return; }
		
		StartCoroutine(SetMatAniPingPong(LightColor, 0.3f));
	}
	
	public void HitMatAni()
	{
		if (SkinnedRenderer == null || isBright) { return; }
		
		StartCoroutine(SetMatAniPingPong(HitColor, 0.2f));
	}
	
	/// <summary>
	/// Blends from ColorNow to To with weight sin(π × t / time), which goes 0, then 1, then 0. For
	/// example, with time 0.3 the full target color shows at 0.15 s. The fade ends by restoring
	/// ColorNow exactly.
	/// </summary>
	private IEnumerator SetMatAniPingPong(Color To, float time)
	{
		isBright = true;
		float timeNow = 0f;
		float ttt = 0f;
		while (timeNow < time)
		{
			timeNow += Time.deltaTime;
			ttt = Mathf.Sin(Mathf.PI * timeNow / time);
			SkinnedRenderer.material.color = new Color(ColorNow.r * (1f - ttt) + To.r * ttt,
														ColorNow.g * (1f - ttt) + To.g * ttt,
														ColorNow.b * (1f - ttt) + To.b * ttt, 1f);
			yield return new WaitForEndOfFrame();
		}
		
		SkinnedRenderer.material.color = ColorNow;
		isBright = false;
	}
	
	/// <summary>
	/// Returns the mesh and the HP bar to the plain gray state.
	/// </summary>
	public void RemoveLightMat()
	{
		if (SkinnedRenderer == null) { return; }
		
		SkinnedRenderer.material.color = Color.gray;
		ColorNow =  Color.gray;
		
        if (hpBar != null)
        {
			hpBar.SetLightMatHp(false);
        }
	}
	
	/// <summary>
	/// Ring scale fractions from 0 to 1, multiplied by SelectSize, and their rates per second set
	/// by SetSelected.
	/// </summary>
	private float selectGreenS = 0;
	private float selectRedS = 0;
	private float selectGreenAdd;
	private float selectRedAdd;
	
	/// <summary>
	/// A ring grows while its rate is positive, clamped at 1, and shrinks while its rate is
	/// negative. On reaching 0 it is hidden and the highlight is removed, so either ring fading out
	/// clears the tint.
	/// </summary>
	private void UpdateSelectSize()
	{
		if (selectGreenS < 1f && selectGreenAdd > 0)
		{
			selectGreenS = Mathf.Min(1f, selectGreenS + selectGreenAdd *  Time.deltaTime);
			selectGreen.localScale = selectGreenS * SelectSize;
		}
		else if (selectGreenS > 0f && selectGreenAdd < 0)
		{
			selectGreenS = selectGreenS + selectGreenAdd *  Time.deltaTime;
			if (selectGreenS <= 0)
			{
				selectGreenS = 0;
				selectGreen.gameObject.SetActive(false);
				RemoveLightMat();
			}
			selectGreen.localScale = selectGreenS * SelectSize;
		}
		
		if (selectRedS < 1f && selectRedAdd > 0)
		{
			selectRedS = Mathf.Min(1f, selectRedS + selectRedAdd *  Time.deltaTime);
			selectRed.localScale = selectRedS * SelectSize;
		}
		else if (selectRedS > 0f && selectRedAdd < 0)
		{
			selectRedS = selectRedS + selectRedAdd *  Time.deltaTime;
			if (selectRedS <= 0)
			{
				selectRedS = 0;
				selectRed.gameObject.SetActive(false);
				RemoveLightMat();
			}
			selectRed.localScale = selectRedS * SelectSize;
		}
	}

	/// <summary>
	/// Builds the GM box once per character: a cube prefab fitted to the first finger collider's
	/// BoxCollider center and size and parented to it. IDs of 100 and above get a random color, 0
	/// to 15 use the table, and any other value stays white.
	/// </summary>
	public void SetGMBox(int ID)
	{
		if (GMBox == null)
		{
			if (DefaultGMBox == null)
			{
				DefaultGMBox = Resources.Load("GamePrefab/Models/Lists/Cube") as GameObject;
			}
			BoxCollider tmp = fingerCollider[0].GetComponent<BoxCollider>();
			GMBox = (GameObject) Instantiate(DefaultGMBox, fingerCollider[0].transform.position + tmp.center, 
												fingerCollider[0].transform.rotation);
			GMBox.transform.parent = fingerCollider[0].transform;
			GMBox.transform.localScale = tmp.size;
			GMBox.transform.localPosition = tmp.center;
			Color FCColor = Color.white;
			if (ID >= 100)
			{
				FCColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
			}
			else
			{
				switch (ID)
				{
					case 0: FCColor = Color.white; break;
					case 1: FCColor = Color.white; break;
					case 2: FCColor = Color.green; break;
					case 3: FCColor = Color.green; break;
					case 4: FCColor = Color.blue; break;
					case 5: FCColor = Color.blue; break;
					case 6: FCColor = Color.gray; break;
					case 7: FCColor = Color.grey; break;
					case 8: FCColor = Color.magenta; break;
					case 9: FCColor = Color.magenta; break;
					case 10: FCColor = Color.red; break;
					case 11: FCColor = Color.red; break;
					case 12: FCColor = Color.yellow; break;
					case 13: FCColor = Color.cyan; break;
					case 14: FCColor = Color.black; break;
					case 15: FCColor = Color.gray; break;
				}
			}
			GMBox.GetComponent<Renderer>().material.color = FCColor;
		}
	}
	
	/// <summary>
	/// Matches the box's visibility to the static ShowFCBox; a character without a box is skipped.
	/// </summary>
	public void SetShowFCBox()
	{
		if (GMBox == null) {return; }
		if (ShowFCBox)
		{
			GMBox.SetActive(true);
		}
		else
		{
			GMBox.SetActive(false);
		}
	}
	
	private static SpriteText[] GMStatius = new SpriteText[2];
	private bool ShowGMStatus = false;
	
	/// <summary>
	/// Runs only for a character in targeting state 0, when drawing is globally on and the texts
	/// exist. Both texts are static, so with several such characters the last one updated in a
	/// frame is what shows.
	/// </summary>
	private void SetGMStatus()
	{
		if (!ShowGMStatus || !DrawGMStatus || GMStatius[0] == null) {return; }
		string GMStatusShow = string.Empty;
		GMStatusShow += "L V: " + level + "\n";
		GMStatusShow += "JOB: " + job + "\n";
		GMStatusShow += "H P: " + GAME_Hp + "/" + GAME_MaxHp + "\n";
		GMStatusShow += "ATK: " + GAME_Atk + "\n";
		GMStatusShow += "DEF: " + GAME_Def + "\n";
		GMStatusShow += "APD: " + GAME_ASpd + "\n";
		GMStatusShow += "DIS: " + GAME_ARange + "\n";
		GMStatusShow += "MOV: " + GAME_MSpd + "\n";
		GMStatusShow += "CRI: " + GAME_Crit + "\n";
		GMStatusShow += "CRD: " + GAME_CritD + "\n";
		GMStatusShow += "REG: " + GAME_Reg + "\n";
		GMStatusShow += "D R: " + GAME_DR + "\n";
		GMStatusShow += "POW: " + GAME_Pow + "\n";
		GMStatusShow += "WGT: " + GAME_Wgt + "\n";
		GMStatusShow += "DRN: " + GAME_DrainBlood;
		GMStatius[0].Text = GMStatusShow;
		GMStatius[1].Text = GMStatusShow;
	}
	
	/// <summary>
	/// Requires the texts created in ResetChara; otherwise the array entries are null.
	/// </summary>
	public static void CleanGMStatus()
	{
		GMStatius[0].Text = string.Empty;
		GMStatius[1].Text = string.Empty;
	}
	
	/// <summary>
	/// Tracks contact with objects on layer 27; Move uses it in its stop test.
	/// </summary>
	private bool isHitWall = false;
	void OnCollisionEnter (Collision collision)
    {
        if (collision.gameObject.layer == 27)
        {
            isHitWall = true;
        }
    }

    void OnCollisionExit (Collision collision)
    {
        if (collision.gameObject.layer == 27)
        {
            isHitWall = false;
        }
    }

    public int GetSelected()
    {
        return selected;
    }

	/// <summary>
	/// Static, so one character's skill effect blocks the player's legion in ActionSkill for every
	/// character.
	/// </summary>
	public static bool isShowUseSkillEffect = false;
	
	public void ShowReviveGUI()
	{
		GUIHeroRevive.DoNotRepeatCalled = true;
		GUIHeroRevive.control = this;
		GUICamera.ShowGUI(9);
	}
	
	/// <summary>
	/// Revives through ResetChara(false), which also clears isDead. God skills stay visible only
	/// while SkillReceiverG.ReloadTimeNow is positive; other skills get their reload cleared and
	/// are hidden, and the icons are updated to match. This requires a PCControl. The character is
	/// then invincible and cannot be controlled until RevivedCanControl runs 2 s later.
	/// </summary>
	public void UseItemMallToRevive()
	{
		EffectManager.Show(72, trans);

		charaAnimation.Stop();
	
		ResetChara(false);
		charaCollider.enabled = true;

		for (int i = 0; i < Skills.Length; i++)
		{
			if (Skills[i] != null)
			{
				if (Skills[i].isGodSkill)
				{
					if (SkillReceiverG.ReloadTimeNow > 0)
					{
						Skills[i].gameObject.SetActive(true);
					}
					else
					{
						Skills[i].gameObject.SetActive(false);
					}
				}
				else
				{
					Skills[i].ReloadTimeNow = -1;
					Skills[i].gameObject.SetActive(false);
				}
				GUINormalIcons.SetSkillIcon((this as PCControl).ChaID, i, 
					Skills[i].isGodSkill ? SkillReceiverG.ReloadTimeNow > 0 ? false : GUINormalIcons.isActive : GUINormalIcons.isActive);
			}
		}

		isInvincible = true;
		isControlable = false;
		HPRegenerate();
		
		GUIHeroRevive.DoNotRepeatCalled = false;

		// Removes only the first child with that exact name.
		foreach (Transform child in trans)
		{
			if (child.name.Equals("92SmashStar(Clone)"))
			{
				Destroy(child.gameObject);
				break;
			}
		}
		
		// Invoke finds the method by its name string, so renaming RevivedCanControl breaks the
		// delay without a compile error.
		Invoke("RevivedCanControl", 2);
	}
	
	public void RevivedCanControl()
	{
		isInvincible = false;
		isControlable = true;
		if (AI != null) { AI.Go(true); }
	}
	
	/// <summary>
	/// Final teardown when a revive does not happen, mirroring the teardown in ActionDead, and it
	/// releases the revive GUI lock.
	/// </summary>
	public void NecessarilyDeath(bool isNormalDead)
	{
        if (LongRangeShotEffect != null)
        {
            Destroy(LongRangeShotEffect.gameObject, deadTime);
        }
        SendMessage("ActionWhenDead", SendMessageOptions.DontRequireReceiver);

		if (isDestroyOnDead)
		{
			Destroy(fingerCollider[0]);
			Destroy(fingerCollider[1]);
	        Destroy(gameObject, deadTime);
		}
		else
		{
			fingerCollider[0].SetActive(false);
			fingerCollider[1].SetActive(false);
		}
		
		
        ActionDeadMessage(isNormalDead);
		GUIHeroRevive.DoNotRepeatCalled = false;
	}
	
	public static bool isWaitForRevive = false;
	
	/// <summary>
	/// Requires a PCControl. It sets the static wait flag, waits 0.3 s and then for isGodStatus to
	/// clear, stops the skills, and clears heal assignments aimed at this character. It plays the
	/// dead animation, then after 1.7 s waits for any other revive GUI before showing its own.
	/// </summary>
	public IEnumerator PlayDeathAnimation()
	{
		int ID = (this as PCControl).ChaID;
		bool isRefreshIcon = false;
		
		isWaitForRevive = true;
		
        yield return new WaitForSeconds(0.3f);
        
		while (isGodStatus) { yield return 0; }
		
        for (int i = 0; i < Skills.Length; i++)
        {
            if (Skills[i] != null) { Skills[i].SendMessage("Stop", SendMessageOptions.DontRequireReceiver); Skills[i].gameObject.SetActive(false); }
        }
		
		for (int i = 0; i < ChaData.HealChasNum.Length; i++)
		{
			if (ChaData.HealChasTarget[i] == ID)
			{
				ChaData.HealChasTarget[i] = -1;
				isRefreshIcon = true;
			}
		}
		
		if (isRefreshIcon)
		{
        	GUINormalIcons.SetHealIcon(0);
        	GUINormalIcons.SetHealIcon(1);
			isRefreshIcon = false;
		}
		
		if (Ani != null) { Ani.AnimationDead(); }
		
        yield return new WaitForSeconds(1.7f);
        
        while (GUIHeroRevive.DoNotRepeatCalled) { yield return 0; }
		
		ShowReviveGUI();
		bool isOtherDead = false;
		
		for (int i = 0; i < ChaData.charaControls.Length; i++)
		{
			if (ChaData.charaControls[i].ChaID != ID && ChaData.charaControls[i].isDead) { isOtherDead = true; }
		}
		
		// The wait flag stays set while any other character in ChaData.charaControls is also dead.
		if (!isOtherDead) { isWaitForRevive = false; }
	}
}
