/*
 * Death-circle scroll. Charges come from the bag check. Each release spends one charge, plays the
 * clip and spawns the circle prefab at the target under the skill manager's container. Unlike the
 * fire circle, the spawned object is given no map cell.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_die : skill_obj
{
    public GameObject Instantiate_obj;//初始化对象

    public override string skill_description()
    {
        return "死亡阵卷轴，作用距离1，放置死亡法阵，敌人触及生效,入阵抽离灵魂死亡";
    }
    public override bool skill_times_add()
    {
        // The bag check uses skill_list entry 10 directly rather than this object's id.
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[10]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("死亡阵卷轴+1");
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
        UiManager.UiManager_instance.show_game_note("死亡阵卷轴！");
        GameObject gameObject = Instantiate(Instantiate_obj, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
        gameObject.transform.parent = SKILL_manager.skill_instance.manager_skill_obj;//加到父物体管理设为父物体





    }
}
