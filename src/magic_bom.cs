/*
 * Defines a countdown bomb that sits in the environment turn list, and a trigger that marks
 * enemies dead on contact. magic_boom registers with GameManage in Awake and counts down once per
 * round through Dynamic_env.action. At zero it hits its own cell and the six offsets from
 * playerMove.facepoint_fun, then reports dis() so the environment pass destroys it. magic_die
 * flags the first enemy it touches through set_die and removes itself one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class magic_boom : MonoBehaviour, Dynamic_env
{

    /// <summary>
    /// Set by the first action() call and cleared only by init(), which GameManage calls after the
    /// second environment pass of a round. So the count drops once per round, even though the list
    /// is walked after both the player and enemy phases and by nested passes.
    /// </summary>
    private bool turn;                //控制角色回合
    private bool is_action;          //准备爆炸
    private GameObject times_obj;   //倒数计时对象
    private int time_num;           //倒数时间
    public LayerMask blockinglayer_boom;        //碰撞图层掩码
    private bool is_dis;

    public GameObject boom_obj;     //爆炸动画特效
    public AudioClip clip;

    //倒数开始
    protected void Awake()
    {
        GameManage.instance.action_thing.Add(gameObject);
        // Starts at 3 and shows UI_num[3]; action() lowers it once per round, so the bomb explodes
        // on the third round.
        time_num = 3;
        times_obj = Instantiate(UiManager.UiManager_instance.show_timws_obj, (transform.position + new Vector3(0.1f, -0.1f, 0)), Quaternion.identity);
        times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[time_num];
        times_obj.transform.parent = transform;
    }

    //时间减少一层以及图片更新
    private bool time()
    {
        time_num--;
        times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[time_num];
        if (time_num <= 0)
        {
            boom();
            return true;
        }
        return false;
    }

    //爆炸
    private void boom()
    {
        is_action = true;
        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
        Vector3 point = transform.position;
        Vector3 point2 = new Vector3(point.x, point.y, 0);
        Vector3 point3 = point2 + new Vector3(0.3f, 0.3f, 0);
        // A short line cast from 0.3 up and right onto the cell finds whatever stands there, and
        // that object must carry P_moveObj.
        RaycastHit2D hit = Physics2D.Linecast(point3, point2, blockinglayer_boom);
        GameObject effct_obj = Instantiate(boom_obj, point, transform.rotation);
        effct_obj.transform.parent = transform;
        if (hit.transform!=null)
        {
            hit.transform.GetComponent<P_moveObj>().die();
        }

        //获取四周
        for (int i = 0; i < 6; i++)
        {
            point2 = new Vector3(point.x, point.y, 0) + playerMove.instan.facepoint_fun(i);
            point3 = point2 + new Vector3(0.3f, 0.3f, 0);
            hit = Physics2D.Linecast(point3, point2, blockinglayer_boom);
            effct_obj = Instantiate(boom_obj, point2, transform.rotation);
            effct_obj.transform.parent = transform;

            if (hit.transform != null)
            {
                hit.transform.GetComponent<P_moveObj>().die();
            }
        }
        // is_dis true lets the environment pass destroy the bomb 0.5 seconds later, together with
        // the effects parented to it.
        is_dis = true;
    }

    void Dynamic_env.set_action(bool action)
    {
        
    }

    bool Dynamic_env.action()
    {
        if (turn==false)
        {
            time();
        }
        turn = true;
        // Returning false means the environment pass never waits on the bomb or starts a nested
        // pass for it.
        return false;
    }

    bool Dynamic_env.is_Action()
    {
        return is_action;
    }

    void Dynamic_env.init()
    {
        turn = false;
        is_action = false;
    }

    bool Dynamic_env.dis()
    {
        return is_dis;
    }

    IEnumerator wait_end_action()
    {
        yield return new WaitForSeconds(0.8f);
        is_action = false;
    }
}
//被击中死亡
public class magic_die : Trigger_die_enemy
{
    /// <summary>
    /// is_destroy makes only the first enemy touched count; the object is destroyed one second
    /// later.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (is_destroy == true)
        {
            return;
        }
        if (other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().set_die(true);
            is_destroy = true;
            Destroy(gameObject, 1.0f);
        }
    }
}
