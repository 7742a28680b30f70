/*
 * Base for turn-driven watchtowers that are stepped through the Dynamic_env interface. Awake
 * registers the object in GameManage.instance.action_thing. Each interface call forwards to a
 * virtual data_* hook, so subclasses can keep their own busy state. In each turn, action runs
 * monitoring once, until init clears turn. monitoring either counts down a disable period shown as
 * a number sprite, or rotates the view to the next of six faces.
 */
using UnityEngine;

public class Monitor : eyeObj,Dynamic_env
{

    protected void Awake()
    {
        base.Awake();
        GameManage.instance.action_thing.Add(transform.gameObject);
    }
    public virtual void monitoring()
    {
        if (false_turn > 0)
        {
            false_turn--;
            if (false_turn <= 0)
            {
               Dis_show_times();
            }
            // Unity defers Destroy to the end of the frame, so when the countdown reaches zero
            // times_obj can still take the UI_num[0] sprite here.
            times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[false_turn];
            return;
        }
        if (check_view())
        {
            EyeView(Face % 6);
        }
        Destroy_eyeView();
        // Face++ uses the current face before advancing it. For example, with Face at 2 the view
        // shows face 2 and Face is left at 3.
        EyeView(Face++ % 6);
        if (check_view())
        {
            EyeView(Face % 6);
        }
    }

    public virtual void data_action(bool action) { }
    void Dynamic_env.set_action(bool action)
    {
        data_action(action);
    }

    bool Dynamic_env.action()
    {
        if (turn == false)
        {
            monitoring();
        }
        turn = true;
        return false;

    }
    public virtual bool data_return_action()
    {
        return false;
    }
    bool Dynamic_env.is_Action()
    {
        return data_return_action();
    }

    public virtual void data_init()
    {
        turn = false;
    }
    void Dynamic_env.init()
    {
        data_init();
    }
    bool Dynamic_env.dis()
    {
        return false;
    }

    private void show_times(int num)
    {
        Dis_show_times();
        times_obj = Instantiate(UiManager.UiManager_instance.show_timws_obj,transform.position+new Vector3(0.1f,-0.1f,0),Quaternion.identity);
        times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[num];
        times_obj.transform.parent = transform;
    }
    protected void Dis_show_times()
    {
        if (times_obj != null)
        {
            Destroy(times_obj.gameObject);
        }
    }
    public void DisEnable(int times)
    {
        false_turn = times;
        Destroy_eyeView();
        show_times(times);
    }
    protected GameObject times_obj;

    protected bool turn;
    protected int false_turn;
}
