/*
 * A projectile fired by a tower or trap. It stores its owner and marks the owner busy through
 * set_action while it slides to the target, then clears that flag and destroys itself. A player it
 * touches is only checked for death when unrivalled_turn is zero or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tower_hit : movObj
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }
    public void init(Dynamic_env obj)
    {
        enemy_obj = obj;
    }
    public void Move(Vector2 end)
    {
        enemy_obj.set_action(true);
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
        enemy_obj.set_action(false);
        Destroy(transform.gameObject);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player"&&playerMove.instan.unrivalled_turn<=0)
        {
            other.GetComponent<playerMove>().checkDie();
        }
    }
    private Dynamic_env enemy_obj;
}
