/*
 * Spawns a copy of a skill prefab, gives its SkillManager the actors as targets and starts it. The
 * spawned copy owns the actors and destroys their GameObjects when it is destroyed. Set places the
 * skill at the first player and borrows that player's body points when they exist.
 */
using UnityEngine;

// 技能剧场: 不用战斗角色, 把一个技能放在给定的演员 (我方 players, 敌方 monsters) 身上试演
public class SkillTheater : MonoBehaviour
{
    // 这一场的演员, 散场 (技能播完销毁) 时一起清掉
    private Transform[] actors = new Transform[0];

    public static SkillTheater Set(SkillTheater theater, Transform[] players, Transform[] monsters)
    {
        SkillTheater stage = Instantiate(theater) as SkillTheater;
        stage.gameObject.SetActive(true);

        // Players come first, then monsters: 2 players and 3 monsters give 5 entries, with the
        // monsters at 2 to 4.
        stage.actors = new Transform[players.Length + monsters.Length];
        players.CopyTo(stage.actors, 0);
        monsters.CopyTo(stage.actors, players.Length);

        // The prefab must carry a SkillManager, since its fields are set right after.
        SkillManager manager = stage.GetComponent<SkillManager>();
        // 没有 CharaControl, 不通知接收器
        manager.isReceiverUsed = false;

        // 技能放在第一位我方演员身上
        if (players.Length > 0)
        {
            stage.transform.position = players[0].position;
            stage.transform.rotation = players[0].rotation;

            GoodGuyBodyLocation bodyLocation = players[0].GetComponentInChildren<GoodGuyBodyLocation>();
            if (bodyLocation != null)
            {
                if (bodyLocation.bip01 != null) { manager.bip01 = bodyLocation.bip01.gameObject; }
                if (bodyLocation.head != null) { manager.head = bodyLocation.head.gameObject; }
                if (bodyLocation.leftHand != null) { manager.leftHand = bodyLocation.leftHand.gameObject; }
                if (bodyLocation.rightHand != null) { manager.rightHand = bodyLocation.rightHand.gameObject; }
            }
        }

        // Only the first four players get a slot; any later ones are still kept in actors and
        // destroyed with the stage.
        manager.player1 = players.Length > 0 ? players[0].gameObject : null;
        manager.player2 = players.Length > 1 ? players[1].gameObject : null;
        manager.player3 = players.Length > 2 ? players[2].gameObject : null;
        manager.player4 = players.Length > 3 ? players[3].gameObject : null;

        manager.monsters = new GameObject[monsters.Length];
        for (int i = 0; i < monsters.Length; i++)
        {
            manager.monsters[i] = monsters[i].gameObject;
        }
        manager.monster = monsters.Length > 0 ? monsters[0].gameObject : null;

        manager.Play();
        return stage;
    }

    void OnDestroy()
    {
        foreach (Transform actor in actors)
        {
            // Actors that were already destroyed compare equal to null and are skipped.
            if (actor != null)
                Destroy(actor.gameObject);
        }
    }
}
