/*
 * A singleton holding tutorial state and spawning tutorial objects. It keeps the step counter, the
 * one-use flags in teach_fun, the mark, the tutorial enemy and a prepared corpse. Every spawned
 * object is parented under t_managergobj, so manager_init has to run before the spawn methods, and
 * del_manager removes them all at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class teach_manager : MonoBehaviour {

    public GameObject exit_teach;

    /// <summary>
    /// 教程的单例
    /// </summary>
    public static teach_manager t_instance = null;

    /// <summary>
    /// 是否已经完成教程
    /// </summary>
    public bool t_is_over;//是否已经完成教程
    /// <summary>
    /// 各种教学工具的使用一次性
    /// </summary>
    public bool[] teach_fun = new bool[6];
    /// <summary>
    /// 教学的步骤
    /// </summary>
    public int teach_step;
    /// <summary>
    /// 教程的标记
    /// </summary>
    public GameObject teach_mark;
    /// <summary>
    /// 教程的标记
    /// </summary>
    public GameObject mark;
    /// <summary>
    /// 教学的敌人
    /// </summary>
    public GameObject teacher_enemy;
    /// <summary>
    /// 教学的敌人
    /// </summary>
    public GameObject teacher_enemy_obj;

    /// <summary>
    /// 教学的敌人死亡后的道具
    /// </summary>
    public GameObject teacher_enemy_die;
    /// <summary>
    /// 教学的敌人死亡后的道具
    /// </summary>
    public GameObject teacher_enemy_die_obj;

    public Transform t_managergobj;

    public GameObject skip_obj;

    public GameObject scr_obj;

    public int[] ws = new int[]
{
    1,1,1,1,1,1,1,1,1,1,
    1,1,1,1,1,1,1,1,1,1,
    1,1,3,1,1,3,3,3,1,1,
    1,1,3,1,3,3,3,3,1,1,
    1,3,1,3,3,1,1,3,3,1,
    1,1,3,3,1,3,3,1,1,1,
    1,1,1,3,3,3,3,1,1,1,
    1,1,3,1,3,1,1,1,1,1,
    1,1,1,3,1,1,1,1,1,1,
    1,1,3,1,1,1,1,1,1,1,
    1,1,1,1,1,1,1,1,1,1,
    1,1,1,1,1,1,1,1,1,1

};
    /// <summary>
    /// Same singleton rule as UiManager: a duplicate destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (t_instance == null)
        {
            t_instance = this;
        }
        else if (t_instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Creates a new root each call. It does not destroy an earlier root; del_manager does that.
    /// </summary>
    public void manager_init()
    {
        t_managergobj = new GameObject("t_managergobj").transform;
    }

    public void teach_fun_init()
    {
        for (int i = 0;i<teach_fun.Length;i++)
        {
            teach_fun[i] = false;
        }
    }

    /// <summary>
    /// The position comes from the map cell id, and the rotation copies this manager's.
    /// </summary>
    public void teach_mark_init(int id)
    {
        teach_mark = Instantiate(mark, map.map_instance.get_position_by_id(id), transform.rotation);
        teach_mark.transform.parent = t_managergobj;
    }

    /// <summary>
    /// Moves the existing mark, so teach_mark_init must have run first.
    /// </summary>
    public void teach_mark_show(int id)
    {
        if (teach_mark.transform != null)
        {
            teach_mark.transform.position = map.map_instance.get_position_by_id(id);
        }
    }

    /// <summary>
    /// Facing defaults to 2. The cell is also registered with the map through set_t_enemy.
    /// </summary>
    public void teach_enemy_init(int id,int face=2)
    {
        teacher_enemy = Instantiate(teacher_enemy_obj, map.map_instance.get_position_by_id(id), transform.rotation);
        teacher_enemy.GetComponent<enemy_teach>().enemy_teach_init(id, face);
        teacher_enemy.transform.parent = t_managergobj;
        map.map_instance.set_t_enemy(id);
    }

    /// <summary>
    /// Spawns a corpse tagged with the cell id, plus a scr_obj instance on the same cell.
    /// </summary>
    public void teach_enemy_die_init(int id)
    {
        GameObject instance = Instantiate(teacher_enemy_die_obj, map.map_instance.get_position_by_id(id), transform.rotation);
        instance.GetComponent<die_enemy>().map_id = id;
        instance.transform.parent = t_managergobj;

        instance = Instantiate(scr_obj, map.map_instance.get_position_by_id(id), transform.rotation);
        instance.transform.parent = t_managergobj;
    }

    public void skip_obj_is_show(bool is_show)
    {
        skip_obj.SetActive(is_show);
    }

    /// <summary>
    /// Does nothing when manager_init never ran.
    /// </summary>
    public void del_manager()
    {
        if (t_managergobj != null)
        {
            Destroy(t_managergobj.gameObject);
        }
    }
}
