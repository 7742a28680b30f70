/*
 * A tutorial enemy built on Enemy. teach_manager places it at a map cell with a facing, and the
 * tutorial calls its helpers to make it look, turn and die step by step.
 */
using System.Collections.Generic;
using UnityEngine;


public class enemy_teach : Enemy

{
   

    /// <summary>
    /// Stores the map cell and facing, then calls EyeView with the new facing.
    /// </summary>
    public void enemy_teach_init(int mapid, int face)
    {
        map_id = mapid;
        Face = face;
        EyeView(Face);
    }

    /// <summary>
    /// Unlike checkDie, it does not leave Enemy_list or roll a drop, and its corpse goes under the
    /// map's enemy container. mark calls it at tutorial step 5.
    /// </summary>
    public void t_checkDie()
    {

        set_die(die_flag);

        Enemy_sprite.sprite = die_sprite;
        if (die_flag)
        {
            GameObject c_die_enemy = Instantiate(die_enemy, transform.position, transform.rotation);
            c_die_enemy.GetComponent<die_enemy>().map_id = map_id;
            c_die_enemy.transform.parent = map.map_instance.manager_ememy;
        }

        map.map_instance.update_map_id_by_die(map_id);
        Destroy(gameObject);
    }

    public void t_eye()
    {
        if (check_view())
        {
            danger_active();
        }
        EyeView(Face);
    }

    /// <summary>
    /// Face is incremented before the view check, so the enemy turns first and then looks.
    /// </summary>
    public void t_face_eye()
    {
        Face ++;
        if (check_view())
        {
            danger_active();
        }
        EyeView(Face);
    }

    public override void checkDie()
    {
        GameManage.instance.Enemy_list.Remove(this);
        set_die(die_flag);

        Enemy_sprite.sprite = die_sprite;
        if (die_flag)
        {
            GameObject c_die_enemy = Instantiate(die_enemy, transform.position, transform.rotation);
            c_die_enemy.GetComponent<die_enemy>().map_id = map_id;
            c_die_enemy.transform.parent = teach_manager.t_instance.t_managergobj;
        }
        // Random.Range with int bounds excludes the maximum, so i runs from 0 to 9 and i >= 6
        // spawns a resource 4 times in 10.
        int i = Random.Range(0, 10);
        if (i >= 6)
        {
            map.map_instance.resource_generate1(1,map_id);
        }
        map.map_instance.update_map_id_by_die(map_id);
        Destroy(gameObject);
    }

}
