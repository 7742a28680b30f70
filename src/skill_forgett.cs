/*
 * Forget scroll. Charges come from the bag check. Release spends one charge, plays the clip and
 * calls GameManage's enemy_forget, showing a note before and after the call. Whatever changes the
 * enemies undergo happens inside enemy_forget; this class only spends the charge and shows
 * messages.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 解除追击
/// </summary>
public class skill_forgett : skill_obj
{
    public override string skill_description()
    {
        return "遗忘卷轴，可以使来追捕你的怪物忘记自己的行为，全体敌人眩晕3个回合，并回归正常状态！";
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            times++;
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("遗忘卷轴+1");
            return true;
        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }

    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {
        times--;//判定次数
        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
        UiManager.UiManager_instance.show_game_note("使用遗忘卷轴！");
        GameManage.instance.enemy_forget();
        UiManager.UiManager_instance.show_game_note_add("敌人遗忘目标！回归正常状态！");

    }
}
