/*
 * A fire trap that works over two turns. First a random neighbouring cell is probed for the
 * player, and if the player is found the trap arms, showing a warning effect and an eye marker
 * there. On the next turn the marker's position is probed instead, and a player still there is hit
 * by a spawned tower_hit projectile. Otherwise the trap disarms. Enemies entering the trap die and
 * get a short burning effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fire_die : MonoBehaviour,Dynamic_env
{
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Enemy")
        {

            other.transform.GetComponent<Enemy>().is_die = true;
            other.transform.GetComponent<Enemy>().set_die(false);
        }
        if (other.tag == "Enemy"||other.tag=="die_enemy")
        {
            //控制fire2的销毁
            GameObject fire_obj = Instantiate(fire, transform.position, transform.rotation);
            
            fire_obj.transform.parent = transform;
            Destroy(fire_obj,0.5f);
        }
    }

    protected void Awake()
    {
        GameManage.instance.action_thing.Add(transform.gameObject);
    }
    void Dynamic_env.set_action(bool action)
    {
        is_action = action;
    }
    bool Dynamic_env.action()
    {
        if (turn)
        {
            return false;
        }
        int face = UnityEngine.Random.Range(0, 6);
        Vector3 end=map.map_instance.facepoint(face);
        Vector2 start = transform.position;
        start += new Vector2(end.x, end.y);
        // When the trap is armed, the randomly chosen face is discarded and the previously marked
        // cell is probed again.
        if (is_attake)
        {
            start = eyeview.transform.position;
        }
        else
        {
            Destroy(eyeview);
        }

        // The cast is a short segment from the probe point toward (+0.1, +0.1), so it only finds a
        // collider at that point.
        Vector2 end_ = start + new Vector2(0.1f, 0.1f);
        RaycastHit2D hit = Physics2D.Linecast(start, end_, blockinglayer);
        if (hit.transform != null && hit.transform.tag == "Player")
        {
            if (is_attake)
            {
                is_action=true;
                // The projectile spawns one unit above the player. Through tower_hit it keeps
                // is_action true until it lands, so is_Action reports the trap as busy.
                attack_obj = Instantiate(Instantiate_obj, hit.transform.position+new Vector3(0,1,0), Quaternion.Euler(new Vector3(0f, 0f, -180f)));
                attack_obj.GetComponent<tower_hit>().init(this);
                attack_obj.GetComponent<tower_hit>().Move(hit.transform.position);
                StartCoroutine(wait_end_action());
                turn = true;
                return true;
            }

            fire1_ins = Instantiate(fire1, transform.position, transform.rotation);
            fire1_ins.transform.parent = transform;
                eyeview = Instantiate(Eye_obj, transform.position+end, Quaternion.identity);
                eyeview.transform.parent = transform;
            is_attake = true;
        }
        else
        {
            Destroy(eyeview);
            is_attake = false;
            Destroy(fire1_ins,0.5f);
        }
        turn = true;
        return false;
    }
    IEnumerator wait_end_action()
    {
        // Polls the projectile's movObj every frame. The projectile also calls set_action(false)
        // on this trap when it finishes.
        var can_mov_obj = attack_obj.transform.GetComponent<movObj>();
        while (can_mov_obj.is_action)
        {
            yield return null;
        }
        is_action    = false;
    }
    bool Dynamic_env.is_Action()
    {
        return is_action;
    }
    void Dynamic_env.init()
    {
        is_action = false;
        turn = false;
    }
    bool Dynamic_env.dis()
    {
        return false;
    }
    bool turn;
    private bool is_attake;
    public GameObject Eye_obj;
    public LayerMask blockinglayer;
    public GameObject fire;
    public GameObject fire1;
    private GameObject eyeview;
    private bool is_action;
    public GameObject Instantiate_obj;
    public GameObject attack_obj;
    private GameObject fire1_ins;
}
