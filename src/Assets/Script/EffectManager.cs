/*
 * Spawns effect prefabs from a scene-wide table. Awake stores the instance in a static field, and
 * the static Show overloads look up Effects by integer ID and instantiate the prefab at a target
 * or a position. The Effect_ constants and the int arrays are indices into Effects, and IDs at or
 * above Effect_Max make Show return null. Show needs an awake EffectManager in the scene, because
 * OnDestroy clears manager again.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    static EffectManager manager;

    /// <summary>
    /// Starts with Effect_Max slots, so IDs 0 to 72 fit.
    /// </summary>
    public Transform[] Effects = new Transform[Effect_Max];

    public const int Effect_Hit = 0;
    public const int Effect_Smash = 1;
    public const int Effect_Shot = 2;
    public const int Effect_Fireball = 3;
    public const int Effect_Healing = 4;
    public const int Effect_HealingMonster = 20;
    public const int Effect_LevelUp = 5;
    public const int Effect_ClassChange = 6;
    public const int Effect_Spawn = 7;
	public const int Effect_Spawn2 = 56;
    public const int Effect_SpawnBoss = 8;
    public const int Effect_Wrap = 9;
    public const int Effect_TeleportIn = 10;
    public const int Effect_TeleportOut = 11;
    public const int Effect_GunFire = 63;
    public const int Effect_Alert = 57;
    public const int Effect_UseItemSound = 58;
    public const int Effect_ClickGround = 13;
    public const int Effect_Dust = 14;
    public const int Effect_SkillReady = 15;
    public const int Effect_Hit_Mon = 16;
    public const int Effect_Smash_Mon = 17;

    public const int Effect_Treasure_Low = 35;
    public const int Effect_Treasure_High = 36;
    public const int Effect_Treasure_Final = 37;
    public const int Effect_Treasure_Money = 54;
    public const int Effect_GetCoin = 38;
    public const int Effect_GetCoinStar = 39;

    public const int Effect_UseSkill = 45;
    public const int Effect_UseItemHp = 46;
    public const int Effect_UseItemAtk = 47;
    public const int Effect_UseItemDef = 48;
    public const int Effect_UseItemGod = 59;
    public const int Effect_UseItemDamage = 60;
    public const int Effect_GodEnd = 49;

    public const int Effect_MonsterAngry = 50;
    public const int Effect_MonsterEscape = 51;
    public const int Effect_MonsterNotice = 52;

    public const int Effect_Shadow = 53;
    public const int Effect_HpBar = 55;

    public const int Effect_Revive = 72;
    public const int Effect_Max = 73;

    /// <summary>
    /// Each _Tri array holds three effect IDs, and some reuse one, such as 18 twice for Knight.
    /// </summary>
    public static int[] Effect_Knight_Tri = new int[]{18, 18, 19};
    public static int[] Effect_Thief_Tri = new int[]{21, 22, 23};
    public static int[] Effect_Archer_Tri = new int[]{2,24,25};
    public static int[] Effect_Magician_Tri = new int[]{3,26,27};
    public static int[] Effect_Priest_Tri = new int[]{4,4,28};
	public static int[] Effect_Dog_Tri = new int[]{29,30,31};
	public static int[] Effect_Paladin_Tri = new int[]{42,43,44};
	public static int[] Effect_Princess_Tri = new int[]{40,40,41};
    public static int[] Effect_MagicSword_Tri = new int[] { 67, 68, 69 };
    public static int[] Effect_Gunner_Tri = new int[] { 64, 65, 66 };
    public static int[] Effect_Mons_LongRange = new int[] {32,33,34,3,40,61,62,
        71};

    /// <summary>
    /// Has as many entries as Effect_Mons_LongRange; its 999 entries exceed Effect_Max, so Show
    /// returns null for them.
    /// </summary>
    public static int[] Effect_Mons_LongRangeSPEffect = new int[] {
        999,
        999,
        999,
        999,
        999,
        999,
        70,
        999,
    };

    void Awake()
    {
        manager = this;
    }

    /// <summary>
    /// Parents the effect to tar at tar's position with no offset.
    /// </summary>
    public static Transform Show(int effect, Transform tar)
    {
        return Show(effect, tar, Vector3.zero, false);
    }
    public static Transform Show(int effect, Transform tar, Vector3 offset, bool setGlobal)
    {
        // Callers must pass a non-negative ID, because only the upper bound is checked here.
        if (effect >= EffectManager.Effect_Max)
        {
            return null;
        }
        return Show(manager.Effects[effect], tar, offset, setGlobal);
    }
    /// <summary>
    /// Spawns at tar's position plus offset with tar's rotation; with setGlobal false the copy is
    /// also parented to tar so it follows it, and otherwise it stays in world space.
    /// </summary>
    public static Transform Show(Transform effect, Transform tar, Vector3 offset, bool setGlobal)
    {
        if (setGlobal)
        {
            return Instantiate((Object)effect, tar.position + offset, tar.rotation) as Transform;
        }
        else
        {
            Transform newObj = Instantiate((Object)effect, tar.position + offset, tar.rotation) as Transform;
            newObj.parent = tar;
            return newObj;
        }
    }

    /// <summary>
    /// Spawns unparented at pos with identity rotation and no target.
    /// </summary>
    public static Transform Show(int effect, Vector3 pos)
    {
        if (effect >= EffectManager.Effect_Max)
        {
            return null;
        }
        return Instantiate((Object)manager.Effects[effect], pos, Quaternion.identity) as Transform;
    }

    /// <summary>
    /// Drops the static reference so that a destroyed manager is not reached through it.
    /// </summary>
    public void OnDestroy()
    {
        manager = null;
    }
}
