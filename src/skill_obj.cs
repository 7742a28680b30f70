/*
 * Base class for the skills and items. It holds the charge count, range, layer mask and icon, plus
 * the six per-face target points read by the range display, and virtual hooks that subclasses
 * override. The default attack_range fills face_select from one line probe per face. Default
 * release only decrements a positive charge count, and default pickup returns false.
 */
using UnityEngine;
/// <summary>
/// 对象，技能
/// </summary>
public class skill_obj : MonoBehaviour
{
    public LayerMask blockinglayer_attack;//射线检测信息
    public int attack_len;//技能作用范围
    public int times;//技能可以使用的次数

    /// <summary>
    /// Target filter for the default attack_range: "none" selects faces where the probe hits
    /// nothing, and any other value selects faces whose hit carries that tag.
    /// </summary>
    public string tag="none";
    public Sprite img_sprite;//技能图标
    /// <summary>
    /// One entry per face 0 to 5; (-1,-1,-1) marks a face with no valid target.
    /// </summary>
    public Vector3[] face_select = new Vector3[6];//各个面显示
    public int id;//技能编号 //哪个技能
    public GameObject resource_obj;//资源

    public bool is_skill;//是否技能
    public bool is_auto_skill;//是否展示技能

    public AudioClip clip;//音频素材

    public virtual string skill_description() { return "none"; }//获取技能描述

    public virtual void init() { times = 0; }

    protected void audio_play()
    {
        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
    }

    public void face_select_init()
    { for (int i = 0; i < face_select.Length; i++) { face_select[i] = new Vector3(-1f, -1f, -1f); } }

    /// <summary>
    /// 释放才能
    /// </summary>
    /// <param name="position"></param>
    /// <param name="face"></param>
    /// <param name="player_position"></param>
    public virtual void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {
        if (times > 0)
        {
            times--;
        }
    }
    /// <summary>
    /// 尝试添加技能使用量，看有没有空位，如果有就添加
    /// </summary>
    /// <returns>true or false</returns>
    public virtual bool skill_times_add() { return false; }

    /// <summary>
    /// 查看范围
    /// </summary>
    public virtual void attack_range()
    {
        face_select_init();//初始化

        for (int i = 0; i <= 5; i++)
        {
            RaycastHit2D hit = playerMove.instan.get_gameobject_by_line(attack_len, blockinglayer_attack, i);
            Vector3 pos = new Vector3(-1, -1, -1);
            if (tag == "none") {
                if (hit.transform == null)
                {
                    // When the line is clear, the target is the point attack_len cells away in
                    // face i; a blocked face is skipped and keeps its reset value.
                    pos =playerMove.instan.get_pos_by_face_and_len(i, attack_len);
                }
                else { continue; }
            }
            else { 
            if (hit.transform !=null&& hit.transform.tag == tag)
            {
                // Dead enemies are not offered as targets even when the tag matches.
                if (tag=="Enemy"&&hit.transform.GetComponent<Enemy>().is_die) { continue; }
                pos = hit.transform.position;
            }
            else {  continue; }
            }
               

            face_select[i] = pos;
        }
    }
    /// <summary>
    /// 丢下一个物品
    /// </summary>
    /// <param name="pos"></param>
    public virtual void skill_out_thing(Vector3 pos)
    {
        // Dropping needs both a charge and a resource prefab; the dropped object is parented under
        // the map's resource container.
        if (times > 0 && resource_obj != null)
        {
            times--;
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("丢下！");
            GameObject gameObject = Instantiate(resource_obj, pos, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
            gameObject.transform.parent = map.map_instance.manager_resource;//加到父物体管理设为父物体
        }
    }
    public void skill_load()
    {
        UiManager.UiManager_instance.box_spacing(SKILL_manager.skill_instance.skill_list[id]);
        times++;
    }


    public virtual void skill_init(int id)
    {
    }

    /// <summary>
    /// 获取或者设置gav参数
    /// </summary>
    /// <returns></returns>
    public virtual int Get_or_set_gav(bool flag, int gav)
    {
        // -1 means this skill keeps no such value; skill_crossbow returns 0 or 1 instead.
        return -1;
    }

    /// <summary>
    /// 用于技能获得的初始化
    /// </summary>
    public virtual void get_init() { }
    public virtual void exit_init() { }
    public virtual void auto_skill_release() { }
}
