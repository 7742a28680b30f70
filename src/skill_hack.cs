/*
 * Virus item for watch towers. Charges come from the bag check. Release spends one charge, then
 * probes attack_len cells in the chosen face on blockinglayer_check. If something is hit, it calls
 * DisEnable(6) on that object's Monitor component. The charge is spent even when the probe finds
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
//使巡逻塔失效
public class skill_hack : skill_obj
{
    public LayerMask blockinglayer_check;

    public override string skill_description()
    {
        return "黑客病毒，让巡逻塔失效6回合，作用距离1!";
    }

    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("黑客病毒+1");
            times++;
            return true;
        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }

    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {
        times--;
        UiManager.UiManager_instance.show_game_note("植入病毒！");
        audio_play();
        RaycastHit2D hit = playerMove.instan.get_gameobject_by_check_pos(attack_len, blockinglayer_check, face);
        if (hit.transform != null)
        { hit.transform.gameObject.GetComponent<Monitor>().DisEnable(6); }
    }
}
