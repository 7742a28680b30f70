/*
 * Crossbow with a single reusable arrow, tracked by is_arrow instead of times. skill_init records
 * the UI slot and loads the arrow. Firing clears the flag, swaps the slot icon to the no-arrow
 * sprite, spawns a Bullet aimed along the face and ends the round. Picking up an arrow restores
 * both the flag and the icon. Get_or_set_gav reads or writes the arrow state as 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 弓弩武器
/// </summary>
public class skill_crossbow : skill_obj
{
    public GameObject Instantiate_obj;//初始化对象

    private bool is_arrow;//是否有箭
    /// <summary>
    /// Slot index used by every icon swap below; it is -1 until skill_init sets it.
    /// </summary>
    private int space_id = -1;//在界面的位置
    public Sprite skill_sprite_no_arrow;

    public override string skill_description()
    {
        return "弓弩，能够射出一支箭有一半的几率杀死敌人，不过只有一支箭，但箭可以回收！最大作用距离2";
    }
    public override bool skill_times_add()
    {
        if (!is_arrow)
        {
            playerMove.instan.get_thing();
            UiManager.UiManager_instance.show_game_note("找到一只箭！");
            UiManager.UiManager_instance.OF_skill_space[space_id].sprite = img_sprite;
            is_arrow = true;
            return true;
        }
        else
        { UiManager.UiManager_instance.show_game_note("你已经有一支箭！"); return false; }

    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {


        if (!is_arrow)
        {
            UiManager.UiManager_instance.show_game_note("没有箭，可以回收射出去的箭！");
            return;
        }

        is_arrow = false;
        UiManager.UiManager_instance.OF_skill_space[space_id].sprite = skill_sprite_no_arrow;
        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
        UiManager.UiManager_instance.show_game_note("发射弓弩，可以回收射出去的箭！");

        // The angle is 90 minus 60 per face: face 0 gives 90 degrees, face 2 gives -30, and face 5
        // gives -210, so the six faces are spaced 60 degrees apart.
        GameObject gameObject = Instantiate(Instantiate_obj, player_position, Quaternion.Euler(new Vector3(0f, 0f, (face * -60.0f + 90.0f))));
        gameObject.GetComponent<Bullet>().Move(position);
        playerMove.instan.end_of_round();//统筹策划回合



    }
    public override void skill_init(int id)
    {
        space_id = id;
        is_arrow = true;
    }
    public override int Get_or_set_gav(bool flag, int gav)
    {
        //flag 为真时读取，为假时设置
        if (flag)
        {
            if (is_arrow)
            {
                return 1;
            }
            return 0;
        }
        else
        {
            if (gav == 1)
            {
                is_arrow = true;
                UiManager.UiManager_instance.OF_skill_space[space_id].sprite = img_sprite;

            }
            else
            {
                is_arrow = false;
                UiManager.UiManager_instance.OF_skill_space[space_id].sprite = skill_sprite_no_arrow;
            }
            return gav;
        }

    }

}
