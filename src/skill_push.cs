/*
 * Free one-cell push. attack_range probes each of six faces and selects a hit only when it has a
 * movObj with is_can_be_push set, storing that object for release. Release passes the stored
 * object for the chosen face to push_obj. Only a successful push plays the sound and ends the
 * round.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 击退一格
/// </summary>
public class skill_push : skill_obj
{
    /// <summary>
    /// Objects per face, written only for pushable hits.
    /// </summary>
    GameObject[] select_GameObject = new GameObject[6] { null, null, null, null, null, null };

    public override string skill_description()
    {
        return "推，不消耗能量，只能推眩晕或者死亡的敌人，作用距离1";
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {



        if (playerMove.instan.push_obj(select_GameObject[face], face))
        {
            audio_play();
            UiManager.UiManager_instance.show_game_note("推！");
            playerMove.instan.end_of_round();//统筹策划回合

        }
        else
        { UiManager.UiManager_instance.show_game_note("有障碍物，无法推！"); }



    }
    public override void attack_range()
    {
        for (int i = 0; i <= 5; i++)
        {
            RaycastHit2D hit = playerMove.instan.get_gameobject_by_line(attack_len, blockinglayer_attack, i);
            Vector3 pos = new Vector3(-1, -1, -1);
            if (hit.transform != null)
            {

                movObj g_obj = hit.transform.GetComponent<movObj>();
                if (g_obj != null && g_obj.is_can_be_push)
                {
                    pos = hit.transform.position;
                    select_GameObject[i] = hit.transform.gameObject;
                }
            }

            face_select[i] = pos;
        }
    }


}
