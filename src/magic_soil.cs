/*
 * Timed soil block that adds itself to GameManage's action list and shows a countdown sprite
 * starting at 3. Each turn, the first Dynamic_env.action call after init lowers the count. At
 * zero, the cell given to Init becomes road and dis() reports true. action always returns false,
 * and is_Action stays false after init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class magic_soil:MonoBehaviour,Dynamic_env
{
    bool turn;
    bool is_action;
    GameObject times_obj;
    int time_num;
    bool is_dis;
    int map_id;
    public void Init(int id)
    {
        map_id = id;
    }


    protected void Awake()
    {
        GameManage.instance.action_thing.Add(transform.gameObject);
        time_num = 3;
        times_obj = Instantiate(UiManager.UiManager_instance.show_timws_obj, transform.position+new Vector3(0.1f,-0.1f,0) , Quaternion.identity);
        // UI_num is indexed by the count, so it needs entries 0 to 3.
        times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[time_num];
        times_obj.transform.parent = transform;
    }

    void dis_magic()
    {
        map.map_instance.map_set_road(map_id);
        is_dis = true;
    }

    bool time()
    {   
        time_num--;
        times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[time_num];
        if (time_num <= 0)
        {
            dis_magic();
            return true;
        }
        return false;
    }


    void Dynamic_env.set_action(bool action)
    {
    }

    bool Dynamic_env.action()
    {
        // Only init clears turn, so repeated calls in one turn count down once: three turns go 3,
        // 2, 1, 0, and the third clears the cell.
        if (!turn)
        {
            time();
        }
        turn = true;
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
