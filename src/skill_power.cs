/*
 * Energy potion. Charges come from the bag check. Release spends one charge and adds one power
 * only while power is below 7, then refreshes the energy display; otherwise it reports no effect.
 * attack_range warns in advance when power is already 7 or more, then uses the base range search.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_power : skill_obj
{

    public override string skill_description()
    {
        return "能量药水，能量+1";
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("能量药水+1");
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

        // Example: power 6 becomes 7, but at 7 the potion is still used up with no gain.
        if (playerMove.instan.power < 7)
        {
            UiManager.UiManager_instance.show_game_note("使用能量药水！能量+1");
            playerMove.instan.power++;
            playerMove.instan.power_img_update();

        }
        else 
        {
            UiManager.UiManager_instance.show_game_note("使用能量药水！无效");
        }
    }
    public override void attack_range()
    {
        if (playerMove.instan.power>=7)
        { UiManager.UiManager_instance.show_game_note("能量满，继续使用视为无效！"); }
        base.attack_range();
    }
}
