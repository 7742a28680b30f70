/*
 * Fireball that costs one energy. Release checks and spends power the same way the other energy
 * skills do. It then spawns a Bullet at the player, rotated to 90 degrees minus 60 per face, sends
 * it toward the target with Move, and ends the round.
 */
using UnityEngine;
using UnityEngine.UI;
public class skill_gun : skill_obj
{
    public GameObject Instantiate_obj;//初始化对象

    public override string skill_description()
    {
        return "火球术，消耗能量1，作用距离2及以下";
    }
    public override void skill_release(Vector2 position, int face, Vector3 player_position)//释放技能
    {
        times = playerMove.instan.power;
        if (times <= 0)//检测技能是否足够
        {
            UiManager.UiManager_instance.show_game_note("能量不足！");
            return;

        }
        times--;
        UiManager.UiManager_instance.set_Bullet_num_image(times);
        playerMove.instan.power = times;

        playerMove.instan.audio.clip = clip;
        playerMove.instan.audio.Play();
        UiManager.UiManager_instance.show_game_note("释放法术，能量-1！");

        GameObject gameObject = Instantiate(Instantiate_obj, player_position, Quaternion.Euler(new Vector3(0f, 0f, (face * -60.0f + 90.0f))));
        gameObject.GetComponent<Bullet>().Move(position);
        playerMove.instan.end_of_round();//统筹策划回合


    }
}
