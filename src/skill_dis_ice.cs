/*
 * Thaw scroll. attack_range warns in advance when ice_turn is zero or less, then uses the base
 * range search. Release spends a charge, plays the clip, reports from ice_turn whether it had any
 * effect and calls dis_ice in either case. Charges come from the bag check.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_dis_ice : skill_obj
{
    public override string skill_description()
    { return "驱寒卷轴，解除冰冻状态"; }

    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("驱寒卷轴+1");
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
        UiManager.UiManager_instance.show_game_note("使用驱寒卷轴！");
        // ice_turn is read before dis_ice runs, so the note reflects the state before thawing.
        if (playerMove.instan.ice_turn <= 0)
        { UiManager.UiManager_instance.show_game_note_add("无效果！"); }
        else
        { UiManager.UiManager_instance.show_game_note_add("解冻！"); }
        playerMove.instan.dis_ice();
    }
    public override void attack_range()
    {
        if (playerMove.instan.ice_turn <= 0)
        { UiManager.UiManager_instance.show_game_note("没有冰冻，使用将没有任何效果！"); }
        base.attack_range();
    }
}
