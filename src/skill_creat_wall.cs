/*
 * Earth wall paid for with one unit of player energy. It checks and spends power the same way the
 * other energy skills do, then spawns the wall prefab at the target. It marks the neighbouring map
 * cell in the chosen face as wall, passes that cell id to magic_soil.Init, and parents the object
 * under the skill manager's container.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_creat_wall : skill_obj
{
    public GameObject Instantiate_obj;//初始化对象

    public override string skill_description()
    {
        return "土系魔法，作用距离1，消耗能量1，生成一面墙，3个回合后消失！";
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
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
        UiManager.UiManager_instance.show_game_note("生成墙！");

        GameObject gameObject = Instantiate(Instantiate_obj, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
        map.map_instance.map_set_wall(playerMove.instan.map_id, face);
        gameObject.transform.GetComponent<magic_soil>().Init(map.map_instance.get_map_id_by_face(playerMove.instan.map_id, face));
        gameObject.transform.parent = SKILL_manager.skill_instance.manager_skill_obj;//加到父物体管理设为父物体





    }
}
