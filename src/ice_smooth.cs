/*
 * An ice tile that slides the player one more cell in the direction they were moving. The trigger
 * only records a pending push, meaning the object and its face. The next action call performs the
 * push if the cell beyond is free, and the coroutine keeps is_Action true until the slide
 * finishes. init also notes whether the player already stands on the ice, so that triggers during
 * that turn are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ice_smooth : MonoBehaviour,Dynamic_env
{
    protected void Awake()
    {
        GameManage.instance.action_thing.Add(transform.gameObject);
        is_push = false;
        is_action = false;

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (is_on==true)
        {
            return;
        }
        if (is_action == true || is_push == true)
        {
            return;
        }

            if (other.tag != "Player")
            {
                return;
            }


        movObj can_move_obj = other.transform.GetComponent<movObj>();
        // Pushes are skipped while the player jumps. The face is taken from the mover's Face at
        // the moment of entry.
        if (can_move_obj != null&&!playerMove.instan.is_jump)
        {
            is_push = true;
            push_obj = other.gameObject;
            face = can_move_obj.Face;
        }

    }
    IEnumerator wait_end_action()
    {
        var can_mov_obj = push_obj.transform.GetComponent<movObj>();
        while (can_mov_obj.is_action)
        {
            yield return null;
        }
        is_action = false;
        is_push = false;
    }

    bool Dynamic_env.action()
    {
        if (is_push == false || push_obj.gameObject == null)
        {
            return false;
        }
        is_action = true;
        Vector2 start = push_obj.transform.position;
        Vector3 end = map.map_instance.facepoint(face);
        // With facepoint offset d from position p, the cast runs from p+d to p+1.3d on
        // blockinglayer_push, checking the cell where the slide would end.
        Vector2 start_ = start + new Vector2(end.x, end.y);
        Vector3 end_ = map.map_instance.facepoint(face)*0.3f;
        start=start_ + new Vector2(end_.x, end_.y);

        RaycastHit2D hit = Physics2D.Linecast(start_, start, blockinglayer_push);
        if (hit.transform == null)
        {
            Vector3 end_pos = push_obj.transform.position + end;
            push_obj.GetComponent<movObj>().push_move(face, end_pos,3);
            if (push_obj.transform.tag == "Player")
            {
                UiManager.UiManager_instance.show_game_note_if_add("冰滑！","冰滑！");
            }
            StartCoroutine( wait_end_action());
            // Cleared right after the coroutine starts so the same entry is not pushed again.
            // is_action stays true until the mover stops.
            is_push = false;
            return true;
        }
        is_action = false;
        is_push = false;
        return false;
    }
    public bool is_push;
    public GameObject push_obj;
    public int face;
    public bool is_action;
    public bool is_on;
    public LayerMask blockinglayer_push;
    void Dynamic_env.set_action(bool action)
    {
        is_action = action;
    }

    bool Dynamic_env.is_Action()
    {
        return is_action;
    }

    void Dynamic_env.init()
    {
        is_push= false;
        is_action = false;


        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(0.1f, 0.1f);
        RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer);
        if (hit.transform != null && hit.transform.tag == "Player")
        {
            is_on = true;
            return;
        }

        is_on =false;

    }

    bool Dynamic_env.dis()
    {
        return false;
    }

    public LayerMask blockinglayer;
}
