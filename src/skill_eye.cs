/*
 * Lamp scroll that removes hidden objects on blockinglayer_eye at the target cell and at each of
 * its six neighbours. The neighbours are found by adding facepoint_fun offsets to the target. Each
 * spot is probed with a short linecast from a point offset by 0.3 back to the spot, and only the
 * first collider hit on each segment is destroyed. Charges come from the bag check.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_eye : skill_obj
{

    public LayerMask blockinglayer_eye;
    public override string skill_description()
    {
        return "照明灯，照明视野,作用距离1";
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("照明卷轴+1");
            times++;
            return true;
        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }

    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {//释放技能

        Vector3 pos1 = position;
        Vector3 pos2 = pos1 + new Vector3(0.3f, 0.3f, 0);
        RaycastHit2D hit2d = Physics2D.Linecast(pos2, pos1, blockinglayer_eye);
        if (hit2d.transform != null)
        {
            Destroy(hit2d.transform.gameObject);
        }

        for (int i = 0; i < 6; i++)
        {
            pos1 = (Vector3)position + playerMove.instan.facepoint_fun(i);
            pos2 = pos1 + new Vector3(0.3f, 0.3f, 0);
            hit2d = Physics2D.Linecast(pos2, pos1, blockinglayer_eye);
            if (hit2d.transform != null)
            {
                Destroy(hit2d.transform.gameObject);
            }
        }//全方位排除隐匿物体

    }

}
