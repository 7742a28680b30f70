/*
 * Swap scroll. Release finds the enemy at the target with a short linecast on blockinglayer_enemy,
 * then exchanges map ids and positions between that enemy and the player and calls set_warn on the
 * enemy. The player's collider is made solid for the swap and set back to trigger afterwards.
 * Charges come from the bag check in skill_times_add.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 与敌人交换位置
/// </summary>
public class skill_change : skill_obj
{

    public LayerMask blockinglayer_enemy;
    public override string skill_description()
    {

        return "换位卷轴，与敌人交换位置，作用距离2及以下";
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {
        times--;//判定次数
        audio_play();
        Vector2 pos1 = position;
        // The 0.3 offset gives Linecast a short segment that starts at the target point, so only
        // an enemy-layer collider covering that spot is found.
        Vector2 pos2 = pos1 + new Vector2(0.3f, 0.3f);
        RaycastHit2D hit2d = Physics2D.Linecast(pos1, pos2, blockinglayer_enemy);

        int temp_id = hit2d.transform.GetComponent<Enemy>().map_id;//交换位置
        playerMove.instan.polycoll.isTrigger = false;
        hit2d.transform.GetComponent<Enemy>().map_id = playerMove.instan.map_id;
        hit2d.transform.GetComponent<Enemy>().transform.position = playerMove.instan.transform.position;
        hit2d.transform.GetComponent<Enemy>().set_warn();//施放警告
        playerMove.instan.map_id = temp_id;
        playerMove.instan.transform.position = new Vector3(position.x, position.y, 0);
        playerMove.instan.polycoll.isTrigger = true;
    }
    public override bool skill_times_add()
    {
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]))
        {
            times++;
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("换位卷轴+1");
            return true;

        }
        else
        { UiManager.UiManager_instance.show_game_note("背包满！"); return false; }

    }
}
