/*
 * Acts on pickup. skill_times_add resets the enemy skill counter to zero, refreshes its display
 * and returns true without using a bag slot.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 消除所有罪恶值
/// </summary>
public class skill_dis_skill_num : skill_obj
{
    public override string skill_description()
    { return "清心经,消除罪恶值"; }

    public override bool skill_times_add()
    {
        UiManager.UiManager_instance.show_game_note("消除罪恶值!");
        GameManage.instance.enemy_skill_num = 0;
        GameManage.instance.enemy_skill_num_ui_update();
        return true;
    }
}
