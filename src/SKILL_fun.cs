/*
 * Routes UI button presses to the player's SKILL_manager and to the UiManager and GameManage
 * singletons. Skill buttons read a skill id from a UiManager slot array and call select_skill. The
 * fixed buttons pass -1 as the slot, and bag slots pass their own index so that a later use clears
 * that slot. The bag panel handlers flip GameManage.pause together with the panel. Reward handlers
 * either hand a skill to slot selection or add it to the bag and advance with next(), and
 * get_thing consumes whatever tag UiManager reports underfoot. Awake must find an object tagged
 * Player that carries SKILL_manager before any handler runs.
 */
using UnityEngine;

public class SKILL_fun : MonoBehaviour
{
    /// <summary>
    /// Found once by tag in Awake, and every handler that calls select_skill reads SKILL_manager
    /// from it.
    /// </summary>
    private GameObject player;    //玩家

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    //技能操作，对应空格位按钮
    public void OF_skill_apace1()
    {
        // A slot value of -1 marks an empty button slot, and then the press does nothing.
        // Otherwise the selection panel is hidden and slot 0 is highlighted before selecting. The
        // -1 slot argument keeps select_skill from treating this as a bag slot, so using the skill
        // never clears a bag entry.
        int skill_id = UiManager.UiManager_instance.space_OF_skill_num[0];
        if (skill_id > -1)
        {
            UiManager.UiManager_instance.skill_sel_show(false);
            UiManager.UiManager_instance.skill_num_show(0, true);
            player.GetComponent<SKILL_manager>().select_skill(skill_id, -1);
        }
    }

    /// <summary>
    /// Same as the first button but for slot 1; apace3 below uses slot 2.
    /// </summary>
    public void OF_skill_apace2()
    {
        int skill_id = UiManager.UiManager_instance.space_OF_skill_num[1];
        if (skill_id > -1)
        {
            UiManager.UiManager_instance.skill_sel_show(false);
            UiManager.UiManager_instance.skill_num_show(1, true);
            player.GetComponent<SKILL_manager>().select_skill(skill_id, -1);
        }
    }

    public void OF_skill_apace3()
    {
        int skill_id = UiManager.UiManager_instance.space_OF_skill_num[2];
        if (skill_id > -1)
        {
            UiManager.UiManager_instance.skill_sel_show(false);
            UiManager.UiManager_instance.skill_num_show(2, true);
            player.GetComponent<SKILL_manager>().select_skill(skill_id, -1);
        }
    }
    //攻击按钮，火球
    public void FireSkill()
    {
        // Ignored while GameManage.pause is set, which is the flag that BOX_open and BOX_close
        // toggle together with the bag panel.
        if (GameManage.instance.pause)
        {
            return;
        }
        // Skill id 0 is hard-wired here, PushSkill uses 2 and DoorSkill uses 1, all with -1 as the
        // slot.
        player.GetComponent<SKILL_manager>().select_skill(0, -1);
    }

    //3技能，击飞
    public void PushSkill()
    {
        if (GameManage.instance.pause)
        {
            return;
        }
        player.GetComponent<SKILL_manager>().select_skill(2, -1);
    }

    public void DoorSkill()
    {
        if (GameManage.instance.pause)
        {
            return;
        }
        player.GetComponent<SKILL_manager>().select_skill(1, -1);
    }

    //n面板开启关闭
    public void BOX_open()
    {
        // If a skill is currently selected, skill_select_not cancels it and returns true, so the
        // first press only clears the selection and the panel is left as it was.
        if (SKILL_manager.skill_instance.skill_select_not())
        {
            return;
        }
        UiManager.UiManager_instance.Box_open_or_close();
        // pause is flipped rather than set, so every panel toggle must be paired with this flip or
        // the two get out of step.
        GameManage.instance.pause = !GameManage.instance.pause;
    }
    public void BOX_close()
    {
        // Same toggle as BOX_open but without the selection check; the bag slot handlers call it
        // after they pick a skill.
        UiManager.UiManager_instance.Box_open_or_close();
        GameManage.instance.pause = !GameManage.instance.pause;
    }

    //箱子空格选择技能触发
    public void Box_space1()
    {
        // Bag slot 0: the slot index goes to select_skill so the entry is cleared when the skill
        // is later used or dropped. An empty slot (-1) returns with the panel still open, and
        // otherwise the panel closes whether or not select_skill succeeded.
        int skill_id = UiManager.UiManager_instance.space_skill_num[0];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 0);
        }
        else
        {
            return;
        }
        BOX_close();
    }
    public void Box_space2()
    {
        // The handlers for indices 1 and 5 also require GameManage.playerturn; the other bag
        // handlers do not check it.
        if(!GameManage.instance.playerturn){
            return;
        }
        int skill_id = UiManager.UiManager_instance.space_skill_num[1];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 1);
        }
        else
        {
            return;
        }
        BOX_close();
    }
    public void Box_space3()
    {
        int skill_id = UiManager.UiManager_instance.space_skill_num[2];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 2);
        }
        else
        {
            return;
        }
        BOX_close();
    }
    public void Box_space4()
    {   
        int skill_id = UiManager.UiManager_instance.space_skill_num[3];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 3);
        }
        else
        {
            return;
        }
        BOX_close();
    }
    public void Box_space5()
    {
        int skill_id = UiManager.UiManager_instance.space_skill_num[4];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 4);
        }
        else
        {
            return;
        }
        BOX_close();
    }
    public void Box_space6()
    {
        if(!GameManage.instance.playerturn){
            return;
        }
        int skill_id = UiManager.UiManager_instance.space_skill_num[5];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 5);
        }
        else
        {
            return;
        }
        BOX_close();
    }
    public void Box_space7()
    {
        int skill_id = UiManager.UiManager_instance.space_skill_num[6];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 6);
        }
        else
        {
            return;
        }
        BOX_close();
    }
    public void Box_space8()
    {
        int skill_id = UiManager.UiManager_instance.space_skill_num[7];
        if (skill_id > -1)
        {
            player.GetComponent<SKILL_manager>().select_skill(skill_id, 7);
        }
        else
        {
            return;
        }
        BOX_close();
    }

    //奖励界面选择获取技能
    public void reward_sec1()
    {
        // The reward id indexes skill_list directly. Entries flagged is_skill go to
        // UI_select_skill_space so the player picks a button slot, and next() is not called on
        // that path; other entries are added to the bag.
        int skill_id = UiManager.UiManager_instance.reward_space_num[0];
        if (SKILL_manager.skill_instance.skill_list[skill_id].is_skill)
        {
            UiManager.UiManager_instance.UI_select_skill_space(skill_id);
        }
        else
        {
            // When skill_times_add fails, the id is kept in bag_over_res_id, and next() runs
            // either way, so a full bag still advances the game.
            if (!SKILL_manager.skill_instance.skill_list[skill_id].skill_times_add())
            {
                GameManage.instance.bag_over_res_id = skill_id;
                UiManager.UiManager_instance.show_game_note("背包满！");
            }
            GameManage.instance.next();
        }
    }
    public void reward_sec2()
    {
        // Same as reward_sec1 for the second reward slot.
        int skill_id = UiManager.UiManager_instance.reward_space_num[1];
        if (SKILL_manager.skill_instance.skill_list[skill_id].is_skill)
        {
            UiManager.UiManager_instance.UI_select_skill_space(skill_id);
        }
        else
        {
            if (!SKILL_manager.skill_instance.skill_list[skill_id].skill_times_add())
            {
                GameManage.instance.bag_over_res_id = skill_id;
                UiManager.UiManager_instance.show_game_note("背包满！");
            }
            GameManage.instance.next();
        }
    }

    //获取地上物体（资源）
    public void get_thing()
    {
        // While playerMove.is_out_thing() holds, this button runs SKILL_manager.out_thing for the
        // selected skill instead of picking anything up.
        if (playerMove.instan.is_out_thing())
        {
            SKILL_manager.skill_instance.out_thing();
            return;
        }
        // flag records that the ground object was consumed. Each resource tag maps to a fixed
        // skill_list index and counts only when skill_times_add accepts it, so a full bag leaves
        // the object in place.
        bool flag = false;
        switch (UiManager.UiManager_instance.thing_obj_tag)
        {
            // An empty tag means nothing is underfoot, so flag stays false and nothing is
            // destroyed.
            case "":
                break;
            case "resource_bullet":
                if (SKILL_manager.skill_instance.skill_list[9].skill_times_add()) flag = true;
                break;
            case "resource_boom":
                if (SKILL_manager.skill_instance.skill_list[3].skill_times_add()) flag = true;
                break;
            case "resource_box":
                playerMove.instan.open_box();
                UiManager.UiManager_instance.show_game_note("打开箱子");
                // Random.Range with ints returns 0 to 9. With Lucky_value 0, rolls of 7, 8 and 9
                // spring the trap (3 in 10); with Lucky_value 3 the threshold is 10 and no roll
                // reaches it. The box is consumed either way.
                int attack_value = Random.Range(0, 10);
                if(attack_value>=7+playerMove.instan.Lucky_value)
                {
                    UiManager.UiManager_instance.show_game_note("陷阱！");
                    playerMove.instan.poisoning(3);
                }else{
                   map.map_instance.resource_generate1(1,playerMove.instan.map_id); 
                }
                flag = true;
                break;
            case "resource_box_e":
                // Opens only when enemy_skill_num reaches this box's open_condition; for example,
                // a condition of 5 with a count of 4 shows a note and leaves the box on the
                // ground.
                int add_condition=UiManager.UiManager_instance.thing_obj.GetComponent<box_e>().open_condition;
                if(GameManage.instance.enemy_skill_num>=add_condition)
                {
                playerMove.instan.open_box();
                UiManager.UiManager_instance.show_game_note("打开箱子");
                map.map_instance.resource_generate1(1,playerMove.instan.map_id); 
                flag = true;
                }else{
                UiManager.UiManager_instance.show_game_note_add("罪恶值不足！");
                flag = false;
                    break;                   
                }
                break;
            case "resource_stealth":
                if (SKILL_manager.skill_instance.skill_list[4].skill_times_add()) flag = true;
                break;
            case "resource_dis_poisoning":
                if (SKILL_manager.skill_instance.skill_list[5].skill_times_add()) flag = true;
                break;
            case "resource_unrivalled":
                if (SKILL_manager.skill_instance.skill_list[6].skill_times_add()) flag = true;
                break;
            case "resource_attack_fury":
                if (SKILL_manager.skill_instance.skill_list[7].skill_times_add()) flag = true;
                break;
            case "resource_fly":
                if (SKILL_manager.skill_instance.skill_list[8].skill_times_add()) flag = true;
                break;
            case "resource_die":
                if (SKILL_manager.skill_instance.skill_list[10].skill_times_add()) flag = true;
                break;
            case "resource_stun":
                if (SKILL_manager.skill_instance.skill_list[11].skill_times_add()) flag = true;
                break;
            case "resource_dis_ice":
                if (SKILL_manager.skill_instance.skill_list[12].skill_times_add()) flag = true;
                break;
            case "resource_arrow":
                if (SKILL_manager.skill_instance.skill_list[14].skill_times_add()) flag = true;
                break;
            case "resource_eye":
                if (SKILL_manager.skill_instance.skill_list[16].skill_times_add()) flag = true;
                break;
            case "resource_change":
                if (SKILL_manager.skill_instance.skill_list[19].skill_times_add()) flag = true;
                break;
            case "resource_forget":
                if (SKILL_manager.skill_instance.skill_list[22].skill_times_add()) flag = true;
                break;
            case "resource_hack":
                if (SKILL_manager.skill_instance.skill_list[23].skill_times_add()) flag = true;
                break;
            default:
                break;
        }
        if (flag)
        {
            // Taken off the ground at once, so check_thing below no longer finds it.
            UiManager.UiManager_instance.thing_obj.SetActive(false);
            Destroy(UiManager.UiManager_instance.thing_obj);
            playerMove.instan.check_thing();
        }
    }
    //选择可以出技能的技能空格
    public void  select_akill_space1(){
        // These three forward a button slot index from 0 to 2 to UiManager.UI_selcct_space.
        UiManager.UiManager_instance.UI_selcct_space(0);
    }
    
    public void select_akill_space2(){
        UiManager.UiManager_instance.UI_selcct_space(1);
    }
    
    public void select_akill_space3(){
        UiManager.UiManager_instance.UI_selcct_space(2);
    }

    //放弃奖励
    public void giveUp_reward_sure(){
        // Declining a reward calls button_dis_GiveUP_reward and then advances with next(), the
        // same step the reward handlers take after adding to the bag.
        UiManager.UiManager_instance.button_dis_GiveUP_reward();
        GameManage.instance.next();
    }
}
