/*
 * Pickup and release for a skill that spawns Instantiate_obj at the target position.
 * Trigger_die_enemy calls set_die(true) on the first enemy that enters the trigger, then removes
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class skill_stun : skill_obj
{
    public GameObject Instantiate_obj;   //实例化的物体

    public override bool skill_times_add()
    {

        // This lookup uses skill_list entry 11 rather than the id field the other skills use.
        if (UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[11]))
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("眩晕阵卷轴+1");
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
        return "眩晕阵卷轴，作用距离1，眩晕死亡法阵，敌人触及生效,入阵眩晕5回合";
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)
    {
        times--;
        playerMove.instan.audio.clip=clip;
        playerMove.instan.audio.Play();
        UiManager.UiManager_instance.show_game_note("眩晕阵卷轴！");
        GameObject a=Instantiate(Instantiate_obj, position, Quaternion.Euler(new Vector3(0, 0, 0)));
        // Parented under the manager's container so SKILL_init destroys it with the rest.
        a.transform.parent=SKILL_manager.skill_instance.manager_skill_obj;
    }
}

public class Trigger_die_enemy : MonoBehaviour
{
    protected bool is_destroy = false;

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (is_destroy)
        {
            return;
        }
        if (other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().set_die(true);
            // is_destroy makes the trigger act only once, and the object stays for one second
            // before it is destroyed.
            is_destroy = true;
            Destroy(gameObject, 1f);
        }
    }
}
