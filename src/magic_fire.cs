/*
 * Trap that fires once, on the first Enemy-tagged collider it touches: it calls set_die(false) on
 * that enemy, plays the fire animation and removes itself after one second. If ice lies beneath
 * it, the map cell given to Init becomes wall, map.ice_to_water spawns an object at the trap, and
 * the ice is destroyed and taken off GameManage's action list.
 */
using System.Collections.Generic;
using UnityEngine;

public class magic_fire : Trigger_die_enemy
{

    Animator anim;
    public LayerMask ice_blockinglayer;
    int map_id;

    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        anim.SetBool("fire",false);
    }

    public void Init(int pos)
    {
        map_id = pos;
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (is_destroy)
        {
            return;
        }
        if (other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().set_die(false);
            is_destroy = true;
            anim.SetBool("fire", true);
            Destroy(gameObject, 1.0f);
            Vector2 start = transform.position;
            Vector2 end = start + new Vector2(0.1f, 0.1f);
            // The line runs from a point 0.1 up and right of the trap back to its centre, so only
            // ice on ice_blockinglayer at this spot is found.
            RaycastHit2D hit = Physics2D.Linecast(end, start, ice_blockinglayer);
            // Nothing is hit where no ice lies under the trap.
            ice_smooth ice = hit.transform != null ? hit.transform.GetComponent<ice_smooth>() : null;
            if (ice != null)
            {
                map.map_instance.map_set_wall(map_id);
                map.map_instance.ice_to_water(transform.position);
                Destroy(hit.transform.gameObject);
                // Destroy takes effect at the end of the frame, so the same GameObject reference
                // can still be removed from the action list.
                GameManage.instance.action_thing.Remove(hit.transform.gameObject);
            }
        }

    }
}
