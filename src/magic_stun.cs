/*
 * Trap that, on the first Enemy-tagged collider, calls stun(5) on it and removes itself after one
 * second.
 */
using UnityEngine;

public class magic_stun : Trigger_die_enemy
{

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (is_destroy)
        {
            return;
        }
        if (other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().stun(5);
            is_destroy=true;
            Destroy(gameObject,1.0f);

        }
    }
}
