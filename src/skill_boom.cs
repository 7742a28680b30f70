/*
 * Fire-circle scroll. Charges are gained only when the bag check finds space. Each release spends
 * one charge, plays the clip and spawns the circle prefab at the target position. The spawned
 * magic_fire gets the map cell one step from the player in the chosen face, and the object is
 * parented under the skill manager's container.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_boom : skill_obj
{
    public GameObject Instantiate_obj;//初始化对象

    public override string skill_description()
    {
        return "火焰阵卷轴，作用距离1，放置火焰法阵，敌人触及生效,击杀敌人不留痕迹";
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("火焰阵卷轴+1");
            times++;
            return true;

        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }



    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {
        times--;
        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
        UiManager.UiManager_instance.show_game_note("放置火焰阵卷轴！");
        GameObject gameObject = Instantiate(Instantiate_obj, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
        gameObject.GetComponent<magic_fire>().Init(map.map_instance.get_map_id_by_face(playerMove.instan.map_id, face));
        gameObject.transform.parent = SKILL_manager.skill_instance.manager_skill_obj;//加到父物体管理设为父物体
    }

}
