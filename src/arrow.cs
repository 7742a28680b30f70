/*
 * Resolves an arrow hitting an enemy: a roll weighted by luck decides between checkDie and a miss
 * that alerts the enemy, and either way a hit effect is spawned under the skill manager's object.
 */
using UnityEngine;

public class arrow : Bullet
{
    //碰到SOLD后的子弹消散动画
    public GameObject acr_arrow;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            // Random.Range(0, 10) gives 0 to 9. With Lucky_value 0, rolls of 5 to 9 hit (50%), and
            // each luck point adds 10%.
            if (Random.Range(0, 10) > 4 - playerMove.instan.Lucky_value)
            {
                other.GetComponent<Enemy>().checkDie();
                GameObject acr_arrow_clone = Instantiate(acr_arrow, other.gameObject.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                acr_arrow_clone.transform.parent = SKILL_manager.skill_instance.manager_skill_obj;
            }
            else
            {
                UiManager.UiManager_instance.show_game_note("失手！");
                // A miss raises only an enemy that is neither alarmed nor already warned.
                if (!other.GetComponent<Enemy>().danger && !other.GetComponent<Enemy>().warn)
                    other.GetComponent<Enemy>().to_warn_active();
                GameObject acr_arrow_clone = Instantiate(acr_arrow, other.gameObject.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                acr_arrow_clone.transform.parent = SKILL_manager.skill_instance.manager_skill_obj;
            }
        }
    }
}
