/*
 * Flight scroll that moves the player attack_len cells in one face. attack_range offers a face
 * only if every step stays on the map, avoids cells that is_people reports, and the probe at full
 * range hits a floor-tagged object; the offered point is the map position of the final cell.
 * Release needs a charge, repeats the walk for the chosen face and updates the map record and the
 * player id. It then jumps, checks the landing cell for items and ends the round.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_fly : skill_obj
{
    public override string skill_description()
    {
        return "御风卷轴，御风飞行两格！";
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            times++;
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("御风卷轴+1");
            return true;
        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }

    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {
        // Without a charge nothing happens, and the round does not end.
        if (times < 1)
        {
            return;
        }
        times--;

        UiManager.UiManager_instance.show_game_note("御风飞行！");

        int temp_id = playerMove.instan.map_id;
        for (int i = 0; i < attack_len; i++)
        {
            temp_id = map.map_instance.get_map_id_by_face(temp_id, face);
        }
        // The map record moves from the old id to the new one while playerMove still holds the old
        // id, which is why this call comes before map_id is overwritten.
        map.map_instance.update_map_id_by_move(playerMove.instan.map_id, temp_id);//更新位置寻找对象 
        playerMove.instan.map_id = temp_id;
        audio_play();
        playerMove.instan.jump(position);
        playerMove.instan.check_thing();
        playerMove.instan.end_of_round();//统筹策划回合





    }

    /// <summary>
    /// 检测各方向可落脚的地面
    /// </summary>
    public override void attack_range()
    {
        face_select_init();//初始化各个方向
        // The total cell count bounds valid ids; stepping past an edge gives an id outside 0 to
        // cell_count-1.
        int cell_count = map.map_instance.map_W * map.map_instance.map_H;
        int temp_id; bool is_push = true;
        for (int i = 0; i <= 5; i++)
        {
            is_push = true;
            Vector3 pos = new Vector3(-1, -1, -1);
            temp_id = playerMove.instan.map_id;
            for (int j = 0; j < attack_len; j++)//为0时探测自己，为1时周围一格 右方往逆时针
            {
                temp_id = map.map_instance.get_map_id_by_face(temp_id, i);
                // Example: on a 10 by 8 map cell_count is 80, so a step that yields an id below 0
                // or 80 or above rejects the face.
                if (temp_id < 0 || temp_id >= cell_count || map.map_instance.is_people(temp_id))//判定是否有人挡住
                {
                    is_push = false;
                }
                else
                { }
            }

            if (is_push)//通路则判定
            {
                RaycastHit2D hit = playerMove.instan.get_gameobject_by_check_pos(attack_len, blockinglayer_attack, i);
                if (hit.transform != null)
                {
                    if (hit.transform.tag == "floor")
                    {
                        pos = map.map_instance.get_position_by_id(temp_id);
                    }
                }
            }

            face_select[i] = pos;
        }
    }
}
