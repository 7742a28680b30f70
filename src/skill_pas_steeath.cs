/*
 * Passive stealth: when any of the six neighboring cells holds something on blockinglayer_attack
 * on two consecutive calls from the same cell, the player turns half transparent and stealth_flag1
 * is set, unless GameManage reports the player found.
 */
using UnityEngine;

public class skill_pas_steeath : skill_obj
{
    /// <summary>
    /// Cell where a wall was last seen next to the player; -1 means none.
    /// </summary>
    int map_id = -1;
    public override string skill_description()
    {
        return "被动技能，阴影之下，当附近存在墙壁时，等待一回合后会进入隐身状态";
    }
    public override void init()
    {
        base.init();
        map_id = -1;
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
        // While timed stealth or stealth_flag2 is on, only the current cell is remembered and the
        // passive flag is cleared.
        if(playerMove.instan.stealth_flag2==true|| playerMove.instan.stealth_turn>0)
        {
            map_id = playerMove.instan.map_id;
            playerMove.instan.stealth_flag1 = false;
            return;
        }
        RaycastHit2D hit;
        int map_id_temp = -1;
        for(int i=0;i<6;i++)
        {
            hit = playerMove.instan.get_gameobject_by_check_pos(1, blockinglayer_attack, i);
            if(hit.transform!=null)
            {
                map_id_temp = playerMove.instan.map_id;
                break;
            }
        }
        // Example: the first call finds a wall beside cell 12 and stores 12. The next call, still
        // at 12, starts stealth. Moving away or losing the wall resets this, and timed stealth
        // keeps full opacity.
        if(map_id_temp!=-1&&map_id_temp==map_id)
        {
            if(GameManage.instance.is_player_be_find==false)
            {
                playerMove.instan.stealth_fun();
                playerMove.instan.stealth_flag1 = true;
            }
        }
        else
        {
            map_id = map_id_temp;
            playerMove.instan.stealth_flag1 = false;
            playerMove.instan.brush_dis_stealth_fun();
        }
    }
}
