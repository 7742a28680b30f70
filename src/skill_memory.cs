/*
 * Memory scroll. Charges come from the bag check. Each release spends one charge and raises the
 * saved memory counter by one through load_memory and save_memory, up to memory_id_max.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 回忆记忆
/// </summary>
public class skill_memory : skill_obj
{
    public int memory_id_max = 8;

    public override string skill_description()
    {
        return "记忆卷轴，可以回忆起一些记忆！";
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("记忆卷轴+1！");
            times++;
            return true;
        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }

    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {
        times--;
        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
        int temp_id = playerMove.instan.load_memory();
        // Example: with the default cap of 8, a stored 7 becomes 8, but a stored 8 stays unchanged
        // and no note appears; the charge is spent in both cases.
        if (temp_id < memory_id_max)//如果没有得到全部
        {
            temp_id++;
            playerMove.instan.save_memory(temp_id);
            UiManager.UiManager_instance.show_game_note("回想起一些事情，可以在游戏首页记忆信札中看到！");
        }
    }

    public override void attack_range()
    {
        base.attack_range();
    }
}
