/*
 * Passive skill whose per-turn effect sets the player's Lucky_value to 2; selecting it only shows
 * its description, and its targeted release does nothing.
 */
using UnityEngine;

/*
 * 幸运被动，增加宝箱开宝和弓弩的命中概率
 * 
 */
public class skill_pas_Lucky : skill_obj
{
    public override string skill_description()
    {
        return "幸运被动，增加宝箱开宝和弓弩的命中概率！";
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
        // Must run every turn, because turn_timer2 resets Lucky_value to 0 after each player move.
        playerMove.instan.Lucky_value = 2;
    }
   
}
