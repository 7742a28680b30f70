/*
 * A Monitor variant that shoots. Each turn it scans its eye markers for the player. On a sighting
 * it records the player's cell in GameManage and fires a tower_hit projectile; otherwise it turns
 * to the next of six faces and scans again. It keeps its own is_action through Monitor's data_*
 * hooks. The projectile's set_action calls and the waiting coroutine therefore mark the tower busy
 * until the shot lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sniperTower : Monitor
{
    protected void Awake()
    {
       // base.Awake keeps the registration in action_thing.
       base.Awake();
       is_action = false;
    }

    IEnumerator wait_end_action()
    {
        var can_mov_obj = attack_obj.transform.GetComponent<movObj>();
        while (can_mov_obj.is_action)
        {
            yield return null;
        }
        is_action = false;
    }
    public override void data_action(bool action)
    {
        is_action = action;
    }
    public override bool data_return_action()
    {
        return is_action;
    }

    public override void data_init()
    {
        base.data_init();
        is_action = false;
    }







    /// <returns>发现：ture；无：false</returns>
    public bool check_view()
    {
        // The tower's own collider is off during the casts so they cannot hit the tower itself.
        polycoll.enabled = false;
        
        is_action = true;
        for (int i = 0; i < eyeView.Count; i++)
        {
            RaycastHit2D hit = Physics2D.Linecast(transform.position, eyeView[i].transform.position, blockinglayer_eye_check);
            if (hit.transform != null && hit.transform.tag == "Player")
            {
                Vector2 end = hit.transform.position;
                // The marker's position is recorded, not the player's. MovePoint gives the face
                // from the tower to the marker, and that face is turned into a neighbouring map
                // id.
                danger_position = eyeView[i].transform.position;
                //发现，数据记录
                int id = map.map_instance.get_map_id_by_face(map_id, MovePoint(danger_position, transform.position));
                danger_map_id = id;
                GameManage.instance.is_player_be_find = true;
                GameManage.instance.plater_position = danger_position;
                GameManage.instance.player_id = danger_map_id;
                // The rotation is -60*Face+90 degrees; for example, Face 1 gives 30.
                attack_obj = Instantiate(Instantiate_obj, transform.position, Quaternion.Euler(new Vector3(0f, 0f, -60 * Face + 90)));
                attack_obj.GetComponent<tower_hit>().init(this);
                attack_obj.GetComponent<tower_hit>().Move(end);
                StartCoroutine(wait_end_action());


                polycoll.enabled = true;
                return true;
            }
        }
        polycoll.enabled = true;
        is_action = false;
        return false;
    }

    protected void EyeView(int face)
    {
        if (eyeviewPoint == null)
        {
            eyeviewPoint = Instantiate(eyePointObj, transform.position, Quaternion.Euler(new Vector3(0f, 0f, -60 * face)));
            eyeviewPoint.transform.parent = transform;
        }
        else
        {
            eyeviewPoint.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -60 * face));
        }
      Destroy_eyeView();
        Vector3 end = facepoint(face);
        Vector2 start_ = transform.position;
        Vector3 end_ = facepoint(face)*0.3f;
        // Places up to two markers, at p+d and p+2d for offset d. Each step casts back to the cell
        // from 0.3d beyond it, and a wall stops the walk, so a wall in the first cell leaves no
        // markers.
        for (int i = 1; i < 3; i++)
        {
            Vector2 start = start_ + new Vector2(end.x, end.y);
            start_ = start + new Vector2(end_.x, end_.y);
            polycoll.enabled = false;
            RaycastHit2D hit = Physics2D.Linecast(start_, start, blockinglayer_eye);
            polycoll.enabled=true;
            if (hit.transform != null && hit.transform.tag == "wall")
            {

                break;
            }
            GameObject eyeView_p = Instantiate(Eye_obj, start, Quaternion.identity);
            eyeView_p.transform.parent = transform;
            eyeView.Add(eyeView_p);
            start_ = start;
        }





    }
    public override void monitoring()
    {
        if (false_turn > 0)
        {
            false_turn--;
            if (false_turn <= 0)
            {
                Dis_show_times();
            }
            times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[false_turn];
            return;
        }
        if (check_view())
        {
            return;
        }
        Destroy_eyeView();
        // Face is advanced before use; for example, Face 5 becomes 6 and the view shows face 0.
        EyeView((Face += 1) % 6);
        check_view();

    }

    public bool is_action;
    public GameObject Instantiate_obj;
    public GameObject attack_obj;
}
