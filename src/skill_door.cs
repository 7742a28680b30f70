/*
 * Teleport that costs two energy. attack_range walks attack_len cells from the player in each of
 * six faces. It rejects a face if any step leaves the map or lands on a cell that is_people
 * reports, and otherwise offers the final cell only when the probe at that range hits a
 * floor-tagged object. Release repeats the walk for the chosen face, moves the map record and the
 * player's map_id, and calls trans with the target.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_door : skill_obj
{
    public override string skill_description()
    {
        return "空间法术，消耗2能量，传送作用距离2";
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {//释放技能
        times = playerMove.instan.power;
        if (times < 2)
        {
            UiManager.UiManager_instance.show_game_note("能量不足！");
            return;

        }
        times -= 2;
        UiManager.UiManager_instance.show_game_note("传送！能量-2");
        UiManager.UiManager_instance.set_Bullet_num_image(times);
        playerMove.instan.power = times;

        int temp_id = playerMove.instan.map_id;
        // Example: with attack_len 2 and face 0, the id passes through the face-0 neighbour to the
        // cell beyond it.
        for (int i = 0; i < attack_len; i++)
        {
            temp_id = map.map_instance.get_map_id_by_face(temp_id, face);
        }
        map.map_instance.update_map_id_by_move(playerMove.instan.map_id, temp_id);//更新位置寻找对象 
        playerMove.instan.map_id = temp_id;
        audio_play();
        playerMove.instan.trans(position);

    }
    /// <summary>
    /// 检测各方向可传送的地面
    /// </summary>

    public override void attack_range()
    {
        face_select_init();//初始化各个方向
        // The number of valid cell ids is map_W * map_H; ids outside 0 to cell_count-1 lie off the
        // map.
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
                // This is checked at every step, so a blocked or off-map cell in the middle also
                // rejects the face, not only the last cell.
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
