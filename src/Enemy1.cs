/*
 * Variant enemy whose view covers the side cells next to its facing through eye_view_fun, plus one
 * cell straight ahead. Its enemy_attake_player does nothing, so a sighting can still set danger
 * but this method never strikes.
 */
using UnityEngine;

public class Enemy1 : Enemy
{
  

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
        // Runs once with j = 1. The forward cell is probed from 1.3 steps back to one step and, if
        // no wall is hit, gets a marker of length 1.
        for (int j = 1; j < 2; j++)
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
        
    }
}
