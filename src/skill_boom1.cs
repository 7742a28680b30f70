/*
 * Bomb paid for with player energy rather than its own charges. Release copies power into times
 * and stops with a note when that is zero or less. Otherwise it writes the reduced value back to
 * power, refreshes the energy display and spawns the bomb prefab at the target, under the skill
 * manager's container.
 */
using UnityEngine;
using UnityEngine.UI;
//炸弹

public class skill_boom1 : skill_obj
{
    public GameObject Instantiate_obj;//初始化对象

    public override string skill_description()
    {
        return "炸弹，作用距离1，消耗能量1，放置炸弹，3个回合后爆炸！";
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
        UiManager.UiManager_instance.show_game_note("放置炸弹！");

        GameObject gameObject = Instantiate(Instantiate_obj, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
        gameObject.transform.parent = SKILL_manager.skill_instance.manager_skill_obj;//加到父物体管理设为父物体





    }


}
