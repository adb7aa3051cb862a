/*
 * Drives a menu character model through its Animation component and attaches weapon models to its
 * hands. Initailize binds the Animation, clip-name and body-location components, and it must run
 * first, since Stop, IsPlaying and every clip lookup use what it stores. Play, Stop and IsPlaying
 * map MenuCharAni values onto clip names read from ModelAniString. ChangeHoldingWeapon swaps in
 * weapon model instances, and SetWeaponParticleDelay holds back the main weapon's particle
 * emitters for a set time.
 */
using UnityEngine;
using System.Collections;

public class MenuCharController : MonoBehaviour {
	public enum MenuCharAni : int {
		Idle 	= 0,
		Walk 	= 1,
		Atk 	= 2,
		Happy 	= 3,
		Dead	= 4
	}
	private Animation character;
	private ModelAniString modelAniString;
	private GoodGuyBodyLocation bodyLocation;
	private Transform curWeapon, curWeapon2;
	/// <summary>
	/// -1 means no weapon is held.
	/// </summary>
	private int intCurWeaponID = -1;
	private Transform characterTrans;
	private string strWalk;                                            
	private string strWin;
	private string strIdle;
	private string strAtk;
	private string strDead;
	
	/// <summary>
	/// These are shared by every DelayWeaponParticle run, so a new SetWeaponParticleDelay call also
	/// resets any run still waiting.
	/// </summary>
	private float floWeaponPSDelayTimeSpan;
	private float floWeaponPSDelayTimer;

	void OnDestroy() {
		strWalk = null;                                            
		strWin = null;
		strIdle = null;
		strAtk = null;
		strDead = null;
		curWeapon = null;
		characterTrans = null;
		bodyLocation = null;
		modelAniString = null;
		character = null;
	}
	
	public void Initailize(Transform _characterTrans) {
		if (_characterTrans == null) {
			// A null argument means the component's own transform carries the model.
			characterTrans = transform;	
		} else {
			characterTrans = _characterTrans;
		}
		character = characterTrans.animation;
		modelAniString = characterTrans.GetComponent<ModelAniString>();
		bodyLocation = characterTrans.GetComponent<GoodGuyBodyLocation>();
		
		strWalk = modelAniString.ani_Move;                                            
		strWin = modelAniString.ani_LVUp;
		strAtk = modelAniString.ani_Atk[0];
		strDead = modelAniString.ani_Dead;
		// The non-battle idle clip is used when its name is not empty.
		if (modelAniString.ani_Idle_NoBattle != string.Empty) {
			strIdle = modelAniString.ani_Idle_NoBattle;
		} else {
			strIdle = modelAniString.ani_Idle;
		}
		
		character[strWalk].wrapMode = WrapMode.Loop;
		character[strIdle].wrapMode = WrapMode.Loop;
		character[strDead].wrapMode = WrapMode.ClampForever;
		character[strWalk].speed = 1.7f;
		// Higher layers override lower ones while playing: Dead overrides Walk, Walk overrides
		// Atk, Atk overrides Win, and all of them override Idle on the default layer 0.
		character[strWin].layer = 1;
		character[strAtk].layer = 2;
		character[strWalk].layer = 3;
		character[strDead].layer = 4;
		AnimationState curState = character[strIdle];
		curState.enabled = true;
		// Random.Range with ints excludes 10, so idle starts at one of 0.0, 0.1 … 0.9 of its
		// cycle. Sample applies that pose at once, so characters set up together don't idle in
		// step.
		curState.normalizedTime = Random.Range(0,10) / 10f;
		character.Sample();
		character.Play(strIdle);

	}

	public void SetShadow(Transform shadowTrans) {
		Vector3 tmpLocalPosition = shadowTrans.localPosition;
		Quaternion tmpLocalRotation = shadowTrans.localRotation;
		Vector3 tmpLocalScale = shadowTrans.localScale;
		// Parenting keeps the world pose, so the old local values are saved and restored. This
		// gives the shadow the same offset under the character that it had under its previous
		// parent.
		shadowTrans.position = characterTrans.position;
		shadowTrans.parent = characterTrans;
		shadowTrans.localPosition = tmpLocalPosition;
		shadowTrans.localRotation = tmpLocalRotation;
		shadowTrans.localScale = tmpLocalScale;
	}
	
	public void Play(MenuCharAni mapCharAnim) {
		if (character == null) {
			Debug.LogWarning("Animation of character not found.");
			return;
		}
		switch (mapCharAnim) {
		case MenuCharAni.Idle:
			// CrossFade blends from the current clip instead of cutting to the new one.
			character.CrossFade(strIdle);
			break;
		case MenuCharAni.Walk:
			character.CrossFade(strWalk);
			break;
		case MenuCharAni.Happy:
			character.CrossFade(strWin);
			break;
		case MenuCharAni.Atk:
			character.CrossFade(strAtk);
			break;
		case MenuCharAni.Dead:
			character.CrossFade(strDead);
			break;
		}
	}
	
	public void Stop(MenuCharAni mapCharAnim) {
		switch (mapCharAnim) {
		case MenuCharAni.Idle:
			character.Stop(strIdle);
			break;
		case MenuCharAni.Walk:
			character.Stop(strWalk);
			break;
		case MenuCharAni.Happy:
			character.Stop(strWin);
			break;
		case MenuCharAni.Atk:
			character.Stop(strAtk);
			break;
		case MenuCharAni.Dead:
			character.Stop(strDead);
			break;
		}
	}
	
	public bool IsPlaying(MenuCharAni mapCharAnim) {
		switch (mapCharAnim) {
		case MenuCharAni.Idle:
			return character.IsPlaying(strIdle);
		case MenuCharAni.Walk:
			return character.IsPlaying(strWalk);
		case MenuCharAni.Happy:
			return character.IsPlaying(strWin);
		case MenuCharAni.Atk:
			return character.IsPlaying(strAtk);
		case MenuCharAni.Dead:
			return character.IsPlaying(strDead);
		default:
			return false;
		}
	}
	
	public void ChangeHoldingWeapon(int weaponID, int holdingHand) {
		if (intCurWeaponID == weaponID) {
			return;
		}
		// The ID is stored before the checks below, so a repeat call with the same ID returns
		// early even if no model was attached.
		intCurWeaponID = weaponID;
		if (curWeapon != null) {
			Destroy(curWeapon.gameObject);
		}
		if (curWeapon2 != null) {
			Destroy(curWeapon2.gameObject);
		}
		// -1 only removes the held weapons.
		if (weaponID == -1) {
			return;
		}
		if (bodyLocation == null) {
			Debug.LogWarning("bodyLocation == null");
			return;
		}
		
		Transform originWeaponTrans = WeaponModelListStr.GetTransform(weaponID);
		if (originWeaponTrans == null) {
			return;
		}

		// -1 puts one copy in the left hand, 0 puts a copy in each hand (the left one as
		// curWeapon2), and any other value uses the right hand. Each copy is parented to its hand
		// so it follows the animation.
		switch (holdingHand) {
		case -1:
			if (bodyLocation.leftHand != null) {
				curWeapon = Instantiate(originWeaponTrans, bodyLocation.leftHand.position, bodyLocation.leftHand.rotation) as Transform;
				curWeapon.parent = bodyLocation.leftHand;
			}
			break;
		case 0:
			if (bodyLocation.leftHand != null) {
				curWeapon2 = Instantiate(originWeaponTrans, bodyLocation.leftHand.position, bodyLocation.leftHand.rotation) as Transform;
				curWeapon2.parent = bodyLocation.leftHand;
			}
			if (bodyLocation.rightHand != null) {
				curWeapon = Instantiate(originWeaponTrans, bodyLocation.rightHand.position, bodyLocation.rightHand.rotation) as Transform;
				curWeapon.parent = bodyLocation.rightHand;
			}
			break;
		default:
			if (bodyLocation.rightHand != null) {
				curWeapon = Instantiate(originWeaponTrans, bodyLocation.rightHand.position, bodyLocation.rightHand.rotation) as Transform;
				curWeapon.parent = bodyLocation.rightHand;
			}
			break;
		}
		originWeaponTrans = null;
	}
	
	public void SetWeaponParticleDelay(float delayTime) {
		// Only curWeapon's emitters are delayed; curWeapon2 is not touched.
		if (curWeapon == null) {
			return;
		}
		ParticleEmitter[] weaponPS = curWeapon.GetComponentsInChildren<ParticleEmitter>();
		if (weaponPS == null) {
			return;
		}
		for (int k = 0; k < weaponPS.Length; k++) {
			weaponPS[k].emit = false;
		}
		floWeaponPSDelayTimeSpan = delayTime;
		floWeaponPSDelayTimer = 0;
		StartCoroutine(DelayWeaponParticle(weaponPS));
	}
	
	private IEnumerator DelayWeaponParticle(ParticleEmitter[] weaponPS) {
		// Example: a 0.5 s delay at 60 fps resumes emission at about the thirtieth frame.
		while (floWeaponPSDelayTimer < floWeaponPSDelayTimeSpan) {
			floWeaponPSDelayTimer += Time.deltaTime;
			yield return 0;
		}
		
		for (int k = 0; k < weaponPS.Length; k++) {
			weaponPS[k].emit = true;
		}
	}
}
