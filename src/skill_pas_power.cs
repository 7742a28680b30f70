/*
 * Passive skill that refills the player's power to 7 once per level; selecting it only shows its
 * description.
 */
using UnityEngine;

/*
 * 加能量被动，进入新关卡加满能量
 * 
 */
public class skill_pas_power : skill_obj
{
    public override string skill_description()
    {
        return "加能量被动，进入新关卡加满能量！";
    }
    public override void init()
    {
        base.init();
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {

    }

    public override void attack_range()
    {
        face_select_init();
        UiManager.UiManager_instance.show_game_note(skill_description());
    }
    public override void auto_skill_release()
    {
        // Both player init methods set is_lever_restart to true, so the refill and its note happen
        // on the first call after each start and not again until the next one.
        if (playerMove.instan.is_lever_restart == true)
        {
            playerMove.instan.is_lever_restart = false;
            playerMove.instan.power = 7;
            playerMove.instan.power_img_update();
            UiManager.UiManager_instance.show_game_note("能量被动，能量加满！");
        }
    }
}
