/*
 * Kills the enemy selected in one of six directions. attack_range probes a line in each face and
 * stores both the hit object and its position, so it has to run before skill_release reads the
 * stored object for the chosen face. Charges are added only when the bag check finds space, and
 * each release spends one and ends the player's round.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 狂暴一击，直接击杀敌人
/// </summary>
public class skill_attack_fury : skill_obj
{
    /// <summary>
    /// Objects hit in faces 0 to 5, filled by attack_range; an entry is written only when its probe
    /// hits something.
    /// </summary>
    GameObject[] select_GameObject = new GameObject[6] { null, null, null, null, null, null };
    public override string skill_description()
    {
        return "狂暴卷轴，对敌人狂暴一击！";
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            times++;
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("狂暴卷轴+1");
            return true;
        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }

    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {
        // Without a charge the call returns at once, so no sound plays and the round does not end.
        if (times < 1)
        {
            return;
        }
        times--;
        audio_play();

        if (select_GameObject[face].transform.tag == "Enemy")
        {
            select_GameObject[face].GetComponent<Enemy>().set_die(true);
        }
        UiManager.UiManager_instance.show_game_note("狂暴一击！");
        playerMove.instan.end_of_round();//统筹策划回合
    }

    /// <summary>
    /// 射线检测到敌人
    /// </summary>
    public override void attack_range()
    {
        for (int i = 0; i <= 5; i++)
        {
            RaycastHit2D hit = playerMove.instan.get_gameobject_by_line(attack_len, blockinglayer_attack, i);
            Vector3 pos = new Vector3(-1, -1, -1);
            if (hit.transform != null)
            {
                pos = hit.transform.position;

                select_GameObject[i] = hit.transform.gameObject;
            }

            face_select[i] = pos;
        }
    }
}
