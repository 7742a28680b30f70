/*
 * A tutorial checkpoint trigger. When the player enters it during their turn, it reacts to
 * teach_manager's current teach_step by showing a note and setting teach_fun flags, so the
 * tutorial can continue on the next click.
 */
using UnityEngine;

public class mark : MonoBehaviour
{


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player entering during the player's turn counts, and steps not listed below do
        // nothing.
        if(other.tag == "Player"&&GameManage.instance.playerturn)
        {
            if(teach_manager.t_instance.teach_step ==1)
            {
                UiManager.UiManager_instance.show_game_note("很好，你已经学会了移动！点击场景任意位置继续");
                // Every handled step writes the same pair of flags, clearing teach_fun[0] and
                // setting teach_fun[1].
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }
            else if (teach_manager.t_instance.teach_step == 3)
            {
                UiManager.UiManager_instance.show_game_note("很好，你已经学会了击晕敌人！点击场景任意位置继续");
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }else if(teach_manager.t_instance.teach_step == 5 && teach_manager.t_instance.teacher_enemy.GetComponent<enemy_teach>().is_die)
            {
                teach_manager.t_instance.teacher_enemy.GetComponent<enemy_teach>().t_checkDie();
                UiManager.UiManager_instance.show_game_note("很好，你已经学会推人和利用环境击杀敌人！注意：推人之前必须击晕敌人！点击场景任意位置继续");
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }else if(teach_manager.t_instance.teach_step == 7)
            {
                UiManager.UiManager_instance.show_game_note("很好!点击场景任意位置继续");
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }else if(teach_manager.t_instance.teach_step == 11)
            {
                UiManager.UiManager_instance.show_game_note("很好，你已经传送过来了！避免教程出乱，先隐藏传送技能。点击场景任意位置继续");
                // Step 11 also empties equip slot 2.
                UiManager.UiManager_instance.OF_skill_space_clear(2);
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }
            else if (teach_manager.t_instance.teach_step == 21)
            {
                UiManager.UiManager_instance.show_game_note("现在可以拾取道具，玩家在有道具的地方，通过在右下角的拾取按钮拾取，点击继续!");
                // Step 21 also sets teach_fun[5], besides the usual pair.
                teach_manager.t_instance.teach_fun[5] = true;
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }
            else if (teach_manager.t_instance.teach_step == 23)
            {
                UiManager.UiManager_instance.show_game_note("再次使用空间门传送出去！点击继续！");
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }
            else if (teach_manager.t_instance.teach_step == 25)
            {
                UiManager.UiManager_instance.show_game_note("现在穿越奇域之门！进入你的游戏之旅！到达红色标记结束教程！点击继续！");
                teach_manager.t_instance.teach_fun[0] = false;
                teach_manager.t_instance.teach_fun[1] = true;
            }
        }
    }
}
