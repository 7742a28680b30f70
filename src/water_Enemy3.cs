/*
 * Ranged enemy with the same view as the fire and ice variants: side cells next to its facing plus
 * up to two cells ahead. Its attack launches a water_enemy3_skill object toward the player's cell,
 * which poisons the player on contact.
 */
using UnityEngine;

public class water_Enemy3 : Enemy {
    public GameObject Instantiate_obj;//预召唤物
                                      /// <summary>
                                      /// 检测视野是否被玩家发现
                                      /// </summary>
                                      /// <param name="face"></param>
    protected override void EyeView(int face)
    {
        if (time_stun > 0)
        {
            return;
        }
        Destroy_eyeView();//销毁视线物体
        eyeviewPoint = Instantiate(eyeYpoint, transform.position, Quaternion.Euler(new Vector3(0, 0, -60 * face)));//实例化发出视线点
        eyeviewPoint.transform.parent = this.transform;
        Vector3 p = facepoint(face);
        Vector2 start = transform.position;
        Vector3 t_p = facepoint(face) * 0.3f;
        for (int i = face - view_W; i <= face + view_W; i++)//遍历视野宽度内脸的位置
        {
            if (i == face)
            {
                continue;
            }
            eye_view_fun(face, i);

        }
        // Places forward markers at one and two cells with lengths 1 and 2, stopping at the first
        // wall. Each probe runs from 0.3 of a step past the cell back to it.
        for (int j = 1; j < 3; j++)
        {
            Vector2 end = start + new Vector2(p.x, p.y);
            start = end + new Vector2(t_p.x, t_p.y);

            polycoll.enabled = false;
            RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer_eye);
            polycoll.enabled = true;
            if (hit.transform == null || hit.transform.tag != "wall")
            {
                creat_eye(new Vector3(end.x, end.y, 0f));
                eyeView_len.Add(j);
                start = end;
            }
            else
            {
                break;
            }
        }
    }
    public override void enemy_attake_player()
    {
        // Only an attack armed by check_view fires. The enemy stays in place and is_attack is
        // cleared by action1 on the next turn.
        if (is_attack)
        {
            Vector3 position = map.map_instance.get_position_by_id(order_obj_map_id);
            Vector2 end = new Vector2(position.x, position.y);
            // The rotation matches the facing. init must run before Move, which marks the owner
            // busy.
            GameObject attake_clone = Instantiate(Instantiate_obj, this.transform.position, Quaternion.Euler(new Vector3(0f, 0f, -60 * Face + 90)));
            attake_clone.GetComponent<water_enemy3_skill>().init(this);
            attake_clone.GetComponent<water_enemy3_skill>().Move(end);
        }
    }
}
