/*
 * Shows a rotatable 3D character preview in a menu. Initialize must run before ChangeHero, which
 * replaces any previous hero with the requested model. The model is built through CharacterBuilder
 * under either the normal or the big-model anchor. A Happy animation then plays after a random
 * delay of 0.5 to 1 second. Horizontal drags spin the hero around its y axis, and ChangeWeapon
 * passes weapon models to the current hero.
 */
using System.Collections;
using UnityEngine;

public class HeroStage : BaseButton
{
	public float rotateSpeed = 200f;

	public Transform heroLocation;

	public Transform bigHeroLocation;

	private CharacterBuilder characterBuilder;

	private int intLastPrefabID = -1;

	private Vector3 deltaDisVec = Vector3.zero;

	private Vector3 rotateEuler = Vector3.zero;

	private Vector3 lastDevicePos = Vector3.zero;

	private MenuCharController currentHero;

	private Transform curHeroTans;

	private bool booIsInitialized;

	public MenuCharController CurrentHero
	{
		get
		{
			return currentHero;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (currentHero != null)
		{
			Object.Destroy(currentHero.gameObject);
			currentHero = null;
		}
	}

	protected override void Start()
	{
		// Input is registered only when a detection button exists, so stages used only for display
		// skip the base class's warning.
		if (inputDetectButton != null)
		{
			base.Start();
		}
	}

	public void Initialize(CharacterBuilder _characterBuilder)
	{
		if (heroLocation == null)
		{
			heroLocation = base.transform;
		}
		characterBuilder = _characterBuilder;
		booIsInitialized = true;
	}

	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			lastDevicePos = ptr.devicePos;
		}
		if (intLastPrefabID != -1 && ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			deltaDisVec = ptr.devicePos - lastDevicePos;
			lastDevicePos = ptr.devicePos;
			// Mostly vertical drags are ignored. The spin direction is opposite to the sign of the
			// x movement, and the spin speed is rotateSpeed degrees per second whatever the drag
			// length.
			if (!(Mathf.Abs(deltaDisVec.x) < Mathf.Abs(deltaDisVec.y)))
			{
				rotateEuler.y = (0f - Mathf.Sign(deltaDisVec.x)) * rotateSpeed * Time.deltaTime;
				curHeroTans.Rotate(rotateEuler);
			}
		}
	}

	public void ChangeHero(int prefabID)
	{
		if (!booIsInitialized)
		{
			Debug.Log("booIsInitialized = false in " + base.gameObject.name);
		}
		else
		{
			// Requesting the same prefab again keeps the existing hero.
			if (intLastPrefabID == prefabID)
			{
				return;
			}
			clear_Hero();
			intLastPrefabID = prefabID;
			if (characterBuilder.CheckBigModel(prefabID))
			{
				currentHero = characterBuilder.Build(prefabID, bigHeroLocation);
			}
			else
			{
				currentHero = characterBuilder.Build(prefabID, heroLocation);
			}
			if (currentHero != null)
			{
				curHeroTans = currentHero.transform;
				StartCoroutine(PlayDelayAnimation(MenuCharController.MenuCharAni.Happy, Random.Range(0.5f, 1f)));
			}
		}
	}

	public IEnumerator PlayDelayAnimation(MenuCharController.MenuCharAni ani, float delayTime)
	{
		float floHappyDelayTimer = 0f;
		while (floHappyDelayTimer < delayTime)
		{
			floHappyDelayTimer += Time.deltaTime;
			yield return 0;
		}
		if (currentHero != null)
		{
			currentHero.Play(ani);
		}
	}

	public void ChangeWeapon(IItemData weaponData, int holdingHand)
	{
		if (!(currentHero == null))
		{
			if (weaponData == null)
			{
				currentHero.ChangeHoldingWeapon(-1, holdingHand);
			}
			else
			{
				currentHero.ChangeHoldingWeapon(weaponData.ModelID, holdingHand);
			}
		}
	}

	public void clear_Hero()
	{
		curHeroTans = null;
		rotateEuler = Vector3.zero;
		if (currentHero != null)
		{
			Object.Destroy(currentHero.gameObject);
		}
		// Resetting to -1 also blocks drag rotation until a new hero is built.
		intLastPrefabID = -1;
	}
}
