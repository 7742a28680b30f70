/*
 * A bush tile that hides the player during each turn's environment pass. action hides the player
 * when they stand on the bush, and lifts stealth once they leave. It does this through flags on
 * playerMove that every bush shares, and init resets them before the next turn.
 */
using UnityEngine;

public class brush_stealth : MonoBehaviour,Dynamic_env
{
    protected void Awake()
    {
        GameManage.instance.action_thing.Add(transform.gameObject);
    }
    void Dynamic_env.set_action(bool action)
    {
    }
    bool Dynamic_env.action()
    {
        // If a tower recorded the player at this bush's position, the bush is exposed: the note is
        // shown and turn stays unset.
        if (transform.position==GameManage.instance.plater_position)
        {
            UiManager.UiManager_instance.show_game_note("当前草丛被发现！");
            return false;
        }
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(0.12f, 0.12f);
        RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer);
        if (hit.transform != null && hit.transform.tag == "Player")
        {
            playerMove.instan.polycoll.enabled = false;
            UiManager.UiManager_instance.show_game_note("草丛隐身！");
            playerMove.instan.stealth_fun();
            map.map_instance.set_stealth(playerMove.instan.map_id);
            is_on = true;
            playerMove.instan.stealth_flag = true;
            playerMove.instan.stealth_flag2 = true;
        }
        else
        {
            // stealth_flag is set by whichever bush holds the player this turn. A bush handled
            // after it in action_thing therefore does not undo that stealth.
            if(is_on&&!turn&&!playerMove.instan.stealth_flag)
            {

                UiManager.UiManager_instance.show_game_note("出草丛！");
                playerMove.instan.brush_dis_stealth_fun();
                playerMove.instan.stealth_flag2=false;
                is_on = false;
            }
        }
        turn = true;
        return false;
    }
    bool Dynamic_env.is_Action()
    {
        return false;
    }
    void Dynamic_env.init()
    {
        turn = false;
        playerMove.instan.stealth_flag = false;
    }

    bool Dynamic_env.dis()
    {
        return false;
    }
    bool turn;
    private bool is_on;
    public LayerMask blockinglayer;
}
