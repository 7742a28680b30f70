/*
 * Enemy whose view puts a marker on each of its six neighbour cells not blocked by a wall,
 * regardless of facing or view_W. Its enemy_attake_player does nothing.
 */
using UnityEngine;

public class ice_enemy1 : Enemy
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
        for (int i = 0; i < 6; i++)
        {
            // face only sets the direction of each side probe inside eye_view_fun.
            eye_view_fun(face, i);
        }
       
    }
    public override void enemy_attake_player()
    {
        
    }
}
