/*
 * Shield charge that costs one unit of player energy. attack_range stores the object hit by a line
 * probe in each of six faces. Release stuns the stored object for the chosen face with a value of
 * 5 when it is tagged Enemy. It then tries push_obj in that face, adds a note saying whether the
 * push-back worked, and ends the round.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 土盾冲撞，使怪物震荡
/// </summary>
public class skill_dong : skill_obj
{
    /// <summary>
    /// Objects hit in faces 0 to 5, filled by attack_range; release reads the entry for its own
    /// face.
    /// </summary>
    GameObject[] select_GameObject = new GameObject[6] { null, null, null, null, null, null };
    public override string skill_description()
    {
        return "土盾冲锋技能，可以砸晕任何状态的敌人并击退一格，消耗能量1";
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {
        times = playerMove.instan.power;
        if (times <= 0)//检测技能是否足够
        {
            UiManager.UiManager_instance.show_game_note("能量不足！");
            return;

        }
        times--;
        UiManager.UiManager_instance.set_Bullet_num_image(times);
        playerMove.instan.power = times;
        audio_play();


        if (select_GameObject[face].transform.tag == "Enemy")
        {
            select_GameObject[face].GetComponent<Enemy>().stun(5);
        }
        else { }
        UiManager.UiManager_instance.show_game_note("击晕敌人！");
        // The push is tried whether or not the target is an enemy; the bool from push_obj decides
        // which note is added.
        if (playerMove.instan.push_obj(select_GameObject[face], face))
        {
            UiManager.UiManager_instance.show_game_note_add("击退敌人！");
        }
        else
        { UiManager.UiManager_instance.show_game_note_add("有障碍物，无法击退！"); }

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
