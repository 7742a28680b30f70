using UnityEngine;

/// <summary>
/// Watch tower piece standing on a wall cell: it lays sight markers along its face and reports the
/// player seen on them to GameManage, as a guard does.
/// </summary>
public class eyeObj : P_moveObj
{
    public GameObject eyePointObj;//视野点预制体
    public GameObject eyeviewPoint;//视野点
    public LayerMask blockinglayer_eye;//被视野卡阻挡
    public LayerMask blockinglayer_eye_check;//检测玩家
    public Vector3 danger_position;//危险位置
    public int danger_map_id;//当前发现玩家位置

    /// <summary>
    /// 初始化地图id与视野
    /// </summary>
    public void init(int id)
    {
        map_id = id;
        EyeView(Face % 6);
    }

    /// <summary>
    /// Looks for the player on each sight marker; marker i stands i + 1 cells along the face.
    /// </summary>
    /// <returns>发现：ture；无：false</returns>
    public bool check_view()
    {
        for (int i = 0; i < eyeView.Count; i++)
        {
            Vector3 start = eyeView[i].transform.position;
            Vector3 end = start + new Vector3(0.1f, 0.1f, 0f);
            RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer_eye_check);
            if (hit.transform != null && hit.transform.tag == "Player")
            {
                danger_position = eyeView[i].transform.position;
                int e_id = map_id;
                for (int j = 0; j <= i; j++)
                {
                    e_id = map.map_instance.get_map_id_by_face(e_id, MovePoint(danger_position, transform.position));
                }
                danger_map_id = e_id;
                GameManage.instance.is_player_be_find = true;
                GameManage.instance.plater_position = danger_position;
                GameManage.instance.player_id = danger_map_id;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Turns the view point to the face and marks up to two cells that way, stopping at a wall.
    /// </summary>
    protected override void EyeView(int face)
    {
        if (eyeviewPoint == null)
        {
            eyeviewPoint = Instantiate(eyePointObj, transform.position, Quaternion.Euler(new Vector3(0f, 0f, -60 * face)));
            eyeviewPoint.transform.parent = transform;
        }
        else
        {
            eyeviewPoint.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -60 * face));
        }
        Destroy_eyeView();
        Vector3 step = facepoint(face);
        Vector3 probe = facepoint(face) * 0.3f;
        Vector2 cell = transform.position;
        for (int i = 1; i < 3; i++)
        {
            cell += new Vector2(step.x, step.y);
            polycoll.enabled = false;
            RaycastHit2D hit = Physics2D.Linecast(cell + new Vector2(probe.x, probe.y), cell, blockinglayer_eye);
            polycoll.enabled = true;
            if (hit.transform != null && hit.transform.tag == "wall")
            {
                break;
            }
            GameObject marker = Instantiate(Eye_obj, cell, Quaternion.identity);
            marker.transform.parent = transform;
            eyeView.Add(marker);
        }
    }
}
