/*
 * A projectile that glides to a target position and keeps its owner's is_action true while under
 * way. On touching the player, unless unrivalled_turn is positive, it poisons the player for three
 * turns.
 */
using UnityEngine;
using System.Collections;

public class water_enemy3_skill : movObj
{
    private Enemy enemy_obj;
    // Use this for initialization
    private void Start()
    {
        base.Start();
    }
    public void init(Enemy obj)
    {
        enemy_obj = obj;
    }
    public void Move(Vector2 end)
    {
        // The owner is marked busy until wait_end_action finishes.
        enemy_obj.is_action = true;
        move(end);
    }
    protected void move(Vector3 end)
    {
        StartCoroutine(Smooth_move(end, 1));
        StartCoroutine(wait_end_action());
    }
    protected override IEnumerator wait_end_action()
    {
        // Polls this object's own is_action every 0.1 seconds, then releases the owner and removes
        // itself.
        while (is_action)
        {
            yield return new WaitForSeconds(0.1f);
        }
        enemy_obj.is_action = false;
        Destroy(this.gameObject);
        
    }
    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="other">碰撞对象</param>
    private void OnTriggerEnter2D( Collider2D other)
    {

        if (other.tag == "Player")
        {
            if (playerMove.instan.unrivalled_turn <= 0)
            {
                playerMove.instan.poisoning(3);//造成3回合中毒
            }
        }

    }
}
