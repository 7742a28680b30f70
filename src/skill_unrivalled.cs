/*
 * Skill entry that is stored in a bag space on pickup; when released, it spends a use, plays its
 * clip and calls playerMove.unrivalled(3).
 */
using UnityEngine;
using UnityEngine.UI;

public class skill_unrivalled : skill_obj
{
    public override bool skill_times_add()
    {
        // On success the pickup counts and returns true; when box_spacing refuses, times is
        // unchanged and get_thing is not called.
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("无敌卷轴+1");
            times++;
            return true;
        }
        else
        {
            UiManager.UiManager_instance.show_game_note("背包满！");
            return false;
        }
    }
    public override string skill_description()
    {
        return "无敌卷轴，进入无敌状态";
    }

    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {
        times--;
        playerMove.instan.audio.clip=clip;
        playerMove.instan.audio.Play();
        UiManager.UiManager_instance.show_game_note("使用无敌卷轴！无敌3回合");
        playerMove.instan.unrivalled(3);
    }
}
