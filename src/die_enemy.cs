/*
 * A moving enemy that is destroyed shortly after touching a wall. Its move_by_id only reports
 * whether the neighbouring cell in that face can be entered and sets is_can_move, without moving
 * anything.
 */
using UnityEngine;

public class die_enemy : movObj
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "wall")
        {
            Destroy(this.gameObject, 0.1f);
            return;
        }
    }
    public override bool move_by_id(int face, bool move_flag)
    {
        int id = map.map_instance.get_map_id_by_face(map_id, face);
        if (map.map_instance.is_move(id, move_flag) == true)
        {

            is_can_move = true;
            return true;
        }
        return false;
    }
}
