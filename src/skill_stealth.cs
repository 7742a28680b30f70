/*
 * Skill entry that is stored in a bag space on pickup. Releasing it spends a use, plays its clip
 * and grants the player three turns of stealth through playerMove.
 */
using UnityEngine;
using UnityEngine.UI;

public class skill_stealth : skill_obj
{
    public override bool skill_times_add()
    {
        // times rises only when box_spacing accepts the entry; a full bag leaves it unchanged and
        // returns false.
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            times++;
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("隐身卷轴+1");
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
        return "隐身卷轴，有效回合3";
    }

    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {
        times--;
        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
        UiManager.UiManager_instance.show_game_note("使用隐身卷轴！隐身3回合");
        playerMove.instan.stealth(3);
    }
}
