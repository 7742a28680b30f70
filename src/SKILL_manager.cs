/*
 * Holds the skill table and the current selection as a scene singleton. select_skill records the
 * chosen id and its bag slot, then shows the range or the drop prompt. The selection ends through
 * skill_enable (targeted use), out_thing (dropping the item) or a cancel, and each of these calls
 * Deselect. SKILL_init rebuilds the container that released skill objects are parented under.
 */
using UnityEngine;

public class SKILL_manager : MonoBehaviour
{
    public static SKILL_manager skill_instance = null;    //单例
    public Transform manager_skill_obj;                   //实例化物体管理
    public skill_obj[] skill_list;                        //技能列表脚本介质
    public int select_id = -1;                               //被选择中技能id
    /// <summary>
    /// Bag slot the current selection came from, or -1 for button slots; skill_enable and out_thing
    /// clear it in UiManager when it is 0 or more.
    /// </summary>
    private int box_space_num;
    

    private void Awake()
    {
        //单例的构造
        if (skill_instance == null)
        {
            skill_instance = this;
        }
        else if (skill_instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
    }
    //初始化技能
    public void SKILL_init()        
    {
        if (manager_skill_obj != null)
        {
            // Destroying the old container also removes every skill object spawned under it during
            // the previous run.
            Destroy(manager_skill_obj.gameObject);
        }
        for (int i = 0; i < skill_list.Length; i++)
        {
            skill_list[i].init();
        }
        manager_skill_obj = new GameObject("manager_skill_obj").transform;
    }
    
    //强制不选择，比如在使用技能的时候开启物品箱子
    public bool skill_select_not(){
        if(select_id!=-1){
            Deselect();
            playerMove.instan.Destroy_eyeView();
            return true;
        }
        return false;
    }

    //选择技能
    public bool select_skill(int skill_id,int space_num)
    {
        if (GameManage.instance.Stop)
        {
            return false;
        }
        // Stored after the stop check, so a call refused there keeps the remembered bag slot.
        box_space_num = space_num;
        // A second selection while one is active acts as a cancel and returns false without
        // selecting the new skill.
        if (select_id != -1)
        {
            Deselect();
            playerMove.instan.Destroy_eyeView();
            return false;
        }
        if(skill_id >= skill_list.Length)
        {
            return false;
        }
        skill_list[skill_id].attack_range();
        // When the range check fails, button slots (-1) give up, but a bag slot still becomes
        // selected so its drop prompt can appear; true is returned only when the range is shown.
        if (!playerMove.instan.attack_range(skill_list[skill_id].face_select))
        {
            if(space_num==-1){
                UiManager.UiManager_instance.skill_sel_show(false);
                return false;
            }
            select_id = skill_id;
            out_thing_enable(select_id);
            return false;

        }
        else
        {
            select_id = skill_id;
            out_thing_enable(select_id);
            return true;
        }
    }

    //使用技能
    public void skill_enable(Vector2 position,int face)
    {
        // Requires an active selection, because select_id indexes skill_list directly and must not
        // be -1 here.
        if(box_space_num>=0){
            UiManager.UiManager_instance.box_space_clear(box_space_num);
        }
        skill_list[select_id].skill_release(position,face,this.transform.position);
        Deselect();
    }

    //反选，技能被选中按了取消选中时调用
    public void Deselect(){
        UiManager.UiManager_instance.skill_sel_show(false);
        playerMove.instan.check_thing();
        select_id = -1;  
    }

    //出技能
    public void out_thing(){
        playerMove.instan.Destroy_eyeView();
        if(box_space_num>=0){
            UiManager.UiManager_instance.box_space_clear(box_space_num);
        }
        skill_list[select_id].skill_out_thing(this.transform.position);
        Deselect();
    }

    //出技能选中处理函数
    //其他技能个体的脚本实现
    private void out_thing_enable(int skill_id){  
        // Only skills with a resource_obj get the drop prompt and put the player into dropping
        // mode.
        if(skill_list[skill_id].resource_obj!=null){
            UiManager.UiManager_instance.show_game_note(skill_list[skill_id].skill_description());
            UiManager.UiManager_instance.show_out_thing();
            playerMove.instan.out_thing();
        }    
    }

    //是否处于选中技能状态
    public void is_sel(){
        if(select_id!=-1){
            Deselect();
            playerMove.instan.Destroy_eyeView();
        }
    }

    public void auto_skill_action(){
        // Walks the three button slots and fires the skills flagged is_auto_skill, skipping empty
        // slots.
        for(int i=0;i<3;i++){
             int o = UiManager.UiManager_instance.space_OF_skill_num[i];
             if(o > -1 && skill_list[o].is_auto_skill){
                skill_list[o].auto_skill_release();
             }
        }
    }
}
