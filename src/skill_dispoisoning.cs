/*
 * Antidote. attack_range warns in advance when poisoning_turn is zero or less, then uses the base
 * range search. Release spends a charge, plays the clip, reports from poisoning_turn whether it
 * helped and calls dis_poisoning in either case. Charges come from the bag check.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_dispoisoning : skill_obj
{
    public override string skill_description()//解毒药水
    { return "解毒药水，解除中毒状态"; }

    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("解毒药水+1");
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
        UiManager.UiManager_instance.show_game_note("使用解毒药水！");
        // poisoning_turn is read before dis_poisoning runs, so the note reflects the state before
        // the cure.
        if (playerMove.instan.poisoning_turn <= 0)
        { UiManager.UiManager_instance.show_game_note_add("无效果！"); }
        else
        { UiManager.UiManager_instance.show_game_note_add("解毒！"); }
        playerMove.instan.dis_poisoning();
    }

    public override void attack_range()
    {
        if (playerMove.instan.poisoning_turn <= 0)
        { UiManager.UiManager_instance.show_game_note("没有中毒，使用将没有任何效果！"); }
        base.attack_range();
    }
}
