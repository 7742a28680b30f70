/*
 * A water hazard. Enemies that enter it die, a player who is not jumping is checked for death, and
 * a jumping player passes untouched. Each entry by an enemy, a die_enemy or a non-jumping player
 * spawns a splash parented here and removed after half a second.
 */
using UnityEngine;

public class water_die : MonoBehaviour
{


    private void OnTriggerEnter2D (Collider2D other)
    {
       
        if (other.tag == "Enemy")
        {

            other.transform.GetComponent<Enemy>().is_die = true;
            other.transform.GetComponent<Enemy>().set_die(false);
        }
        else if (other.tag == "Player")
        {
            if (!playerMove.instan.is_jump)
            {
                playerMove.instan.checkDie();
            }
            else
            {
                return;
            }

        }
        if (other.tag == "Enemy" || other.tag == "die_enemy"||other.tag=="Player")
        {
            //控制fire2的销毁
            GameObject fire_obj = Instantiate(water, transform.position, transform.rotation);
            
            fire_obj.transform.parent = transform;
            Destroy(fire_obj, 0.5f);
        }
    }
    public GameObject water;
}
