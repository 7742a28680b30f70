/*
 * A projectile the player fires. Move marks the player busy and slides the bullet toward the
 * target. Once the bullet's own movement flag clears, it frees the player and destroys itself, and
 * any enemy it touches is told to check for death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Bullet : movObj
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    public void Move(Vector2 end)
    {
        playerMove.instan.is_action = true;
        move(end);

    }
    protected void move(Vector3 end)
    {
        StartCoroutine(Smooth_move(end, 1));
        StartCoroutine(wait_end_action());
    }
    protected override IEnumerator wait_end_action()
    {
        while (is_action)
        {
            yield return new WaitForSeconds(0.1f);
        }
        playerMove.instan.is_action = false;
        Destroy(transform.gameObject);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            other.GetComponent<Enemy>().checkDie();
        }
    }

}
