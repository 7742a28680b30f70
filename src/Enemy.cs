/*
 * Runs a turn-based enemy on a map of six-sided cells. It picks facings from a small
 * back-and-forth list, places view markers on nearby cells, and moves between normal, warn and
 * danger states when a marker overlaps the player or a corpse. The four action methods are the
 * per-turn entry points, and each returns at once for a dead enemy. EyeView fills the parallel
 * lists eyeView and eyeView_len, and check_view reads them back, so a view must be drawn before it
 * is checked. State changes swap view_W and Eye_obj among Eye_obj_state[0..2], and these take
 * effect the next time markers are drawn.
 */
using UnityEngine;
using System.Collections.Generic;
public class Enemy : P_moveObj
{
    public GameObject eyeviewPoint;//视野点
    public Sprite die_sprite;//死亡图片
    public SpriteRenderer Enemy_sprite;//图片
    public int view_W;//视野宽度
    public int normal_view_w;//默认视野
    /// <summary>
    /// Used as the view width for both warn and danger states; only to_normal_active restores
    /// normal_view_w.
    /// </summary>
    public int warn_view_w = 1;//警戒状态
    public GameObject eyeYpoint;//发出视线点
    public bool danger;//危险状态（玩家）
    public bool warn;//警戒状态（尸体）
    /// <summary>
    /// Counted down by action4; when it reaches zero the enemy returns to normal.
    /// </summary>
    public int warn_times;//启动警戒后持续回合
    public LayerMask blockinglayer_eye;//被视野卡阻挡
    public LayerMask eye_blockinglayer_player;//被玩家卡视野阻挡
    public LayerMask blockinglayer_enemy_die;//被尸体卡视野挡
    public LayerMask eye_blockinglayer;//被某种东西阻挡
    public int attake_len = 1;//攻击范围
    public Vector3 danger_position;//危险位置
    /// <summary>
    /// While above zero, EyeView draws nothing and actions 1 to 3 do nothing; action4 counts it
    /// down.
    /// </summary>
    public int time_stun;//眩晕回合数
    public bool is_die;//判断是否死亡
    /// <summary>
    /// Three random facings from 0 to 5 that get_new_face_list_p walks forward and back; index 0 is
    /// only read on the backward pass.
    /// </summary>
    public int[] face_list = new int[3];//脸的位置三个备弃点
    /// <summary>
    /// Current index into face_list, moved by get_new_face_list_p.
    /// </summary>
    public int face_list_p = 0;//脸的顺序
    public int danger_map_id;//当前发现玩家位置
    public GameObject[] Eye_obj_state;//普通状态，警戒状态，危险状态的视线实例化物体
    public GameObject die_enemy;//死掉的敌人
    /// <summary>
    /// Cell where stun started; action4 compares it with map_id to see whether the enemy was pushed
    /// while stunned.
    /// </summary>
    private int last_map_id;//上一个地图id
    public int start_map_id;//起始地图id
    /// <summary>
    /// Walking direction through face_list: true walks forward, false walks back and returns the
    /// opposite side.
    /// </summary>
    private bool L_F = true;//脸备弃点的判断方向
    private Animator enemy_anim;//死亡并不移动时要禁用敌人动画
    public int order_obj_map_id;//玩家当前所在的位置
    public bool is_attack;
    public GameObject times_obj;//眩晕时回合数
    /// <summary>
    /// Set whenever the enemy calms down; action4 clears it once the enemy stands on start_map_id.
    /// </summary>
    public bool go_start = true;//脱离危险状态返回行走路线
    /// <summary>
    /// Cell distance for each marker in eyeView at the same index; check_view steps that many cells
    /// to find the player's cell.
    /// </summary>
    public List<int> eyeView_len = new List<int>();//视线距离
    public int enemy_type;//怪物种类
    public bool die_flag = true;//亡灵计划控制怪物死掉是否留下尸体
    public GameObject find_warn;//被发现警告图标
    /// <summary>
    /// Starts at -1 so it differs from Face; move_by_id will not move while the two differ.
    /// </summary>
    public int old_face = -1;//当前脸
    /// <summary>
    /// Set by move_by_id when a move only turns the enemy; policing then keeps the current facing
    /// for one more turn.
    /// </summary>
    public bool wait_move = false;//等moving开始移动
	// Use this for initialization
	protected void Awake () {
        base.Awake();
        // Registers in GameManage's enemy list; checkDie removes it on death.
        GameManage.instance.Enemy_list.Add(this);
        enemy_anim = GetComponent<Animator>();
        Enemy_sprite = GetComponent<SpriteRenderer>();

    }
    protected void Start()
    {
        base.Start();
        is_die = false;
        die_flag = true;
        // Draws fresh random facings each time the object starts; init then takes the first facing
        // from them.
        face_list_init();
        old_face = -1;
        wait_move = false;
    }
    /// <summary>
    /// 初始化敌人脸位置
    /// </summary>
    private void face_list_init()
    {
        for(int i = 0; i < face_list.Length; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so each entry is 0 to 5,
            // one per side.
            face_list[i] = Random.Range(0, 6);
        }
        face_list_p = 0;
        L_F = true;
    }
    /// <summary>
    /// 得到下一个脸值
    /// </summary>
    /// <returns></returns>
    private int get_new_face_list_p()
    {
        // Walks the index back and forth. From index 0 going forward, successive calls read
        // indexes 1, 2, 1 backward, 0 backward, then 1, 2 again.
        if (L_F)
        {
            face_list_p++;
            if(face_list_p >= face_list.Length)
            {
                // Stepping past the end turns back to the second-to-last index, so the last entry
                // is not read twice in a row.
                face_list_p = face_list.Length - 2;
                L_F = false;
            }
        }
        else
        {
            face_list_p--;
            if(face_list_p < 0)
            {
                face_list_p = 1;
                L_F = true;
            }
        }
        if (L_F)
        {
            return face_list[face_list_p];
        }
        else
        {
            // On the backward pass the stored facing flips to the opposite side. With face_list
            // {4,1,5}, calls return 1, 5, 4, 1 and then repeat.
            return (face_list[face_list_p] + 3)%6;
        }
    }
    /// <summary>
    /// 初始化地图id与Face
    /// </summary>
    /// <param name="id">id</param>
    public void init(int id)
    {
        // Records the spawn cell as the target for go_start and picks the first facing.
        map_id = id;
        start_map_id = map_id;
        Face = get_new_face_list_p();
    }
    /// <summary>
    /// 移动
    /// </summary>
    public void moving()
    {
        if (is_can_move)
        {
            // Old markers belong to the old cell's neighbours, so they are removed before moving.
            Destroy_eyeView();
            // Moves to the world position of map_id. The Vector2 conversion drops z.
            Vector3 position = map.map_instance.get_position_by_id(map_id);
            Vector3 end = new Vector2(position.x,position.y);
            move(end);
            is_can_move = false;
        }
        // Runs even when no move is made, so a facing chosen this turn counts as reached and the
        // next move_by_id is not held back.
        updata_old_face();
    }
    /// <summary>
    /// 判断玩家是否在视野范围内
    /// </summary>
    /// <param name="xdir"></param>
    /// <param name="ydir"></param>
    /// <returns></returns>
    protected bool check_player(float xdir, float ydir)
    {
        // Probes a tiny segment at the given point rather than a line from the enemy, so only what
        // sits at that point is tested.
        Vector2 start = new Vector2(xdir,ydir);
        Vector2 end = start + new Vector2(0.1f,0.1f);
        RaycastHit2D hit;
        hit = Physics2D.Linecast(start, end, blockinglayer);
        if(hit.transform != null && hit.transform.tag == "Player")
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 攻击玩家技能
    /// </summary>
    public virtual void enemy_attake_player()
    {
        if (is_attack)
        {
            Destroy_eyeView();
            // Moves into the player's cell, which check_view recorded.
            Vector3 position = map.map_instance.get_position_by_id(order_obj_map_id);
            attemp_move(new Vector2(position.x,position.y));
            // A positive unrivalled_turn skips the player's death check.
            if(playerMove.instan.unrivalled_turn <= 0)
            {
                playerMove.instan.checkDie();
            }
            // Both flags are cleared so the attack happens once and no regular move follows in
            // this turn.
            is_attack = false;
            is_can_move = false;
        }
    }
    /// <summary>
    /// 视野技能
    /// </summary>
    public void eye()
    {
        // Only a calm enemy turns to its next patrol facing; in danger it keeps the facing that
        // danger_active set.
        if (!danger)
        {
            Face = get_new_face_list_p();
            EyeView(Face);
            if (check_view())
            {
                danger_active();
            }
        }
        // Redraws because danger_active may have turned the enemy and changed the view width and
        // marker prefab.
        EyeView(Face);
    }
    /// <summary>
    /// 巡逻
    /// </summary>
    public void policing()
    {
        // Checks the markers from the previous draw, before anything moves.
        if (check_view())
        {
            danger_active();
        }
        else
        {
            // Any false result, including a turn-only step in move_by_id, replaces the current
            // slot with the first open side. That value is -1 when no neighbour is a road.
            if(move_by_id(Face,false) == false)
            {
                face_list[face_list_p] = get_new_face_for_list();
            }
        }
        // After a turn-only step the facing is kept, so the enemy walks that way on its next
        // patrol.
        if (!wait_move)
        {
            Face = get_new_face_list_p();
        }
        wait_move = false;
        EyeView(Face);
    }
    /// <summary>
    /// 跟新朝向
    /// </summary>
    public void updata_old_face()
    {
        old_face = Face;
    }
    /// <summary>
    /// 得到新的朝向
    /// </summary>
    /// <returns></returns>
    private int get_new_face_for_list()
    {
        // Scans sides 0 to 5 in order and returns the first one whose neighbour is a road cell, or
        // -1 if none is.
        for (int i = 0; i < 6; i++)
        {
            int id = map.map_instance.get_map_id_by_face(map_id, i);
            if (map.map_instance.is_road(id))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 检测视野是否被玩家发现
    /// </summary>
    /// <param name="face"></param>
    protected override void EyeView(int face)
    {
        // A stunned enemy draws no view; stun has already removed the old one.
        if (time_stun > 0)
        {
            return;
        }
        Destroy_eyeView();//销毁视线物体
        // Sides are 60 degrees apart, so the origin marker is rotated by -60 times the facing.
        eyeviewPoint = Instantiate(eyeYpoint, transform.position, Quaternion.Euler(new Vector3(0, 0, -60 * face)));//实例化发出视线点
        eyeviewPoint.transform.parent = this.transform;
        // Covers sides face-view_W to face+view_W. Adding 6 before the modulo keeps negative
        // values in range for view_W up to 6. For example, face 0 with view_W 1 gives sides 5, 0
        // and 1.
        for (int i = face - view_W; i <= face + view_W; i++)//遍历视野宽度内脸的位置
        {
            Vector3 p = facepoint((i + 6)%6);
            Vector2 start = transform.position;
            Vector2 end = start + new Vector2(p.x, p.y);
            // Turns off the enemy's own collider so the line does not stop on this enemy, then
            // turns it back on.
            polycoll.enabled = false;
            RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer_eye);
            polycoll.enabled = true;
            // A hit on anything other than a wall still lets the cell be seen; every marker here
            // is one cell away.
            if (hit.transform == null || hit.transform.tag != "wall")
            {
                creat_eye(transform.position + p);
                eyeView_len.Add(1);
            }

        }
    }
    /// <summary>
    /// 实例化视线物体
    /// </summary>
    /// <param name="position"></param>
    protected void creat_eye(Vector3 position)
    {
        // Markers are parented to the enemy so they move with it, and they are listed so
        // Destroy_eyeView can remove them.
        GameObject eyeView = Instantiate(Eye_obj, position, Quaternion.identity);
        eyeView.transform.parent = this.transform;
        this.eyeView.Add(eyeView);
    }
    /// <summary>
    /// 判断是否死亡
    /// </summary>
    public virtual void checkDie()
    {
        GameManage.instance.Enemy_list.Remove(this);
        // set_die clears the sprite; the next line then shows the death sprite until the object is
        // destroyed.
        set_die(die_flag);
        Enemy_sprite.sprite = die_sprite;
        // With die_flag set, a corpse object is left at this position, given this map_id and
        // parented under map.map_instance.manager_ememy.
        if (die_flag)
        {
            GameObject c_die_enemy = Instantiate(this.die_enemy, this.transform.position, this.transform.rotation);
            c_die_enemy.GetComponent<die_enemy>().map_id = this.map_id;
            c_die_enemy.transform.parent = map.map_instance.manager_ememy;
        }
        // Values 6 to 9 out of 0 to 9 pass, a 4 in 10 chance to generate a resource at this cell.
        int a = Random.Range(0, 10);
        if (a >= 6)
        {
            map.map_instance.resource_generate1(1, map_id);
        }
        map.map_instance.update_map_id_by_die(map_id);
        GameManage.instance.enemy_skill_num_add();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 使机制生效
    /// </summary>
    /// <returns></returns>
    public bool check_view()
    {

        // Every probe in the loop runs with the own collider off; it is turned back on before
        // returning.
        polycoll.enabled = false;
        bool flag = false;
        for (int i = 0; i < eyeView.Count; i++)
        {
            Vector3 start = eyeView[i].transform.position;
            // Each probe is a tiny segment at the marker's position, which tests what occupies
            // that cell.
            Vector3 end = start + new Vector3(0.1f, 0.1f, 0f);
            RaycastHit2D hit = Physics2D.Linecast(start, end, eye_blockinglayer_player);
            if (hit.transform != null)
            {

                if (hit.transform.tag == "Player")
                {
                    danger = true;
                    flag = true;
                    danger_position = eyeView[i].transform.position;
                    int e_id = map_id;
                    // Steps eyeView_len[i] cells from this enemy along the side that MovePoint
                    // gives toward the marker. A marker two cells ahead takes two steps along the
                    // same side.
                    for(int j = 0; j < eyeView_len[i];j++)
                    {
                        e_id = map.map_instance.get_map_id_by_face(e_id, MovePoint(danger_position, this.transform.position));
                    }
                    danger_map_id = e_id;
                    // With attake_len 1, only a player one cell away arms the attack; at two cells
                    // the enemy only records where the player is.
                    if (eyeView_len[i] <= attake_len)
                    {
                        is_attack = true;
                        order_obj_map_id = e_id;
                    }
                    GameManage.instance.is_player_be_find = true;
                    GameManage.instance.plater_position = danger_position;
                    GameManage.instance.player_id = danger_map_id;
                    // The first marker that holds the player wins; later markers are not tested.
                    break;
                }
                else
                {
                    // A hit that is not the player gets a second probe on the corpse layer.
                    hit = Physics2D.Linecast(start, end, blockinglayer_enemy_die);
                    if (hit.transform != null)
                    {
                        if (hit.transform.tag ==  "die_enemy")
                        {
                            // A corpse puts a calm enemy into warn but does not pull an enemy out
                            // of danger.
                            if (!danger)
                            {
                                to_warn_active();
                            }
                            // The global warn flag is raised even when this enemy is already in
                            // danger.
                            GameManage.instance.is_warn = true;
                             
                        }
                    }
                }

            }
            
        }
        polycoll.enabled = true;
        return flag;
    }
    /// <summary>
    /// 进入危险状态方法
    /// </summary>
    public void danger_active()
    {
        // Danger uses the same width as warn, warn_view_w, with the third marker prefab.
        view_W = warn_view_w;
        Eye_obj = Eye_obj_state[2];
        // Turns toward the seen spot unless it is the enemy's own position. It also syncs old_face
        // so move_by_id does not spend the next move only turning.
        if (danger_position != transform.position)
        {
            Face = MovePoint(danger_position, this.transform.position);
            updata_old_face();
        }
    }
    public void warn_active()
    {
        view_W = warn_view_w;
        warn = true;
        // Warn lasts five action4 calls before to_normal_active runs.
        warn_times = 5;
        Eye_obj = Eye_obj_state[1];
    }
    public void set_warn()
    {
        // Only a calm enemy is raised, so an active danger or a running warn timer is not reset.
        if (!danger && !warn)
        {
            warn_active();
        }
    }
    /// <summary>
    /// 脱离危险状态
    /// </summary>
    public void to_warn_active()
    {
        view_W = warn_view_w;
        warn = true;
        warn_times = 5;
        // Leaving danger sets go_start and redraws the view right away with the warn prefab.
        danger = false;
        go_start = true;
        Eye_obj = Eye_obj_state[1];
        EyeView(Face);
    }
    /// <summary>
    /// 警戒状态
    /// </summary>
    public void to_normal_active()
    {

        // warn_times is left unchanged because action4 calls this once that count has reached
        // zero.
        view_W = normal_view_w;
        warn = false;
        danger = false;
        go_start = true;
        Eye_obj = Eye_obj_state[0];
    }
    /// <summary>
    /// 收到信号
    /// </summary>
    public void receive_normal()
    {
        to_warn_active();
        go_start = true;
    }
    /// <summary>
    /// 收到危险信号
    /// </summary>
    /// <param name="position"></param>
    /// <param name="id"></param>
    public void receive_danger(Vector3 position, int id)
    {
        // Takes the given spot and cell as the player's position, clears go_start while chasing,
        // and turns toward the spot through danger_active.
        danger = true;
        go_start = false;
        danger_position = position;
        danger_map_id = id;
        danger_active();
    }
    /// <summary>
    /// 收到警戒信号
    /// </summary>
    public void receive_warn()
    {
        to_warn_active();
    }
    /// <summary>
    /// 第一动作
    /// </summary>
    public void action1()
    {
        // Cleared first, so only a sighting made from here on in this turn arms an attack.
        is_attack = false;
        if (is_die)
        {
            return;
        }
        if (time_stun > 0)
        {
            return;
        }
        else
        {
            // Tests the markers drawn at the end of the last turn. On a sighting it turns and
            // redraws, then clears the markers again.
            if (check_view())
            {
                danger_active();
                EyeView(Face);
                Destroy_eyeView();
            }
        }
    }
    /// <summary>
    /// 第二动作
    /// </summary>
    public void action2()
    {
        if (is_die)
        {
            return;
        }
        if (time_stun > 0)
        {
            return;
        }
        else
        {
            policing();
        }
    }
    /// <summary>
    /// 第三动作
    /// </summary>
    public void action3()
    {
        if (is_die)
        {
            return;
        }
        if (time_stun > 0)
        {
            return;
        }
        else
        {
            // The facing comes from the map's path finding for this cell. A turn-only result from
            // move_by_id leaves the enemy in place.
            Face = map.map_instance.get_path_finding_id(this.map_id);
            move_by_id(Face,false);
        }
    }
    /// <summary>
    /// 第四动作
    /// </summary>
    public void action4()
    {
        if (is_die)
        {
            return;
        }
        // When the warn count reaches zero, to_normal_active runs and also clears danger.
        if (warn_times > 0){
            warn_times--;
            if(warn_times <= 0)
            {
                to_normal_active();
            }
        }
        if (danger && time_stun <= 0){//判断危险

            // Reaching the last known player cell ends the chase: the global found flag is
            // cleared, tell_normal is raised and the enemy drops to warn.
            if(map_id == danger_map_id)//判断是否找到
            {
                GameManage.instance.is_player_be_find = false;
                GameManage.instance.tell_normal = true;
                to_warn_active();
            }
        }
        else {
            // This branch also runs for a stunned enemy in danger. It clears go_start once the
            // start cell is reached.
            if(go_start && map_id == start_map_id)
            {
                go_start = false;//返回路线
            } 
        }
        if (time_stun > 0)
        {
            // Stun ticks down here, so stun(5) keeps the enemy inactive for five action4 calls,
            // with the counter sprite showing the turns left.
            time_stun--;
            show_times(time_stun);
            map.map_instance.dis_stealth(map_id);
            if (time_stun <= 0)
            {
                Dis_show_times();
                is_can_be_push = false;
                // An enemy pushed to another cell while stunned wakes up in warn.
                if (map_id != last_map_id)
                {
                    to_warn_active();
                }
                if (enemy_anim != null)
                {
                    enemy_anim.enabled = true;
                }
                EyeView(Face);
                if (check_view())
                {
                    danger_active();
                    EyeView(Face);
                }
            }
            // A stunned turn ends here without the regular redraw below.
            return;
        }
        else
        {
            // Each regular turn ends with a fresh view and an immediate check.
            EyeView(Face);
            if (check_view())
            {
                danger_active();
                EyeView(Face);
            }
        }
    }
    private bool is_player_in_danger()
    {
        
        // Looks only at sides within the view width whose neighbour is danger_map_id, and returns
        // true if a line to that cell hits the Player tag.
        for(int i = Face - view_W;i <=  Face + view_W;i++)
        {
            int j = (i + 6) % 6;
            Vector3 p = facepoint(j);
            Vector2 start = transform.position;
            Vector2 end = start + new Vector2(p.x, p.y);
            if(danger_map_id == map.map_instance.get_map_id_by_face(map_id, j))
            {
                polycoll.enabled = false;
                RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer);
                polycoll.enabled = true;
                if (hit.transform != null && hit.transform.tag == "Player")
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 眩晕
    /// </summary>
    /// <param name="times"></param>
    public void stun(int times = 5)
    {
        if (eyeviewPoint != null)
        {
            Destroy(eyeviewPoint.gameObject);
        }
        // times must be a valid index into UI_num, because show_times uses it to look up the
        // number sprite.
        time_stun = times;
        show_times(time_stun);
        // Remembered so action4 can tell whether the enemy was pushed while stunned.
        last_map_id = map_id;
        is_can_be_push = true;
        if (enemy_anim != null)
        {
            enemy_anim.enabled = false;
        }
        Destroy_eyeView();


    }
    /// <summary>
    /// 死亡记忆，判断是否留下尸体
    /// </summary>
    /// <param name="d_flag"></param>
    public void set_die(bool d_flag)
    {
        // Marks the enemy dead, so all four action methods return early from now on.
        is_die = true;
        die_flag = d_flag;
        if (eyeviewPoint != null)
        {
            Destroy(eyeviewPoint.gameObject);
        }

        Enemy_sprite.sprite = null;//当前是否支持判断是否显示尸体
        Destroy_eyeView();
    }
    /// <summary>
    /// 判断是否能推动人
    /// </summary>
    /// <returns></returns>
    public bool is_can_push()
    {
        // Dead or stunned enemies count as pushable.
        if(is_die || time_stun > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 辅助函数
    /// </summary>
    /// <param name="face"></param>
    /// <param name="i"></param>
    protected void eye_view_fun(int face, int i)
    {
        // Used by subclasses for side cells. The probe runs from 0.3 of a forward step past the
        // side cell back to that cell, instead of from the enemy. Each marker placed this way has
        // length 1.
        Vector3 p = facepoint((i + 6) % 6);
        Vector3 t_p = facepoint(face) * 0.3f;
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(p.x, p.y);
        start = end + new Vector2(t_p.x, t_p.y);
        polycoll.enabled = false;
        RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer_eye);
        polycoll.enabled = true;
        if (hit.transform == null || hit.transform.tag != "wall")
        {
            creat_eye(transform.position + p);
            eyeView_len.Add(1);
        }
    }
    /// <summary>
    /// 销毁视线
    /// </summary>
    protected override void Destroy_eyeView()
    {
        // Both parallel lists are cleared together, so check_view never reads a length without its
        // marker.
        for(int i =0; i < eyeView.Count; i++)
        {
            Destroy(eyeView[i]);
        }
        eyeView.Clear();
        eyeView_len.Clear();
        if (eyeviewPoint != null)
        {
            Destroy(eyeviewPoint.gameObject);
        }
    }
    /// <summary>
    /// 显示回合数
    /// </summary>
    /// <param name="num"></param>
    private void show_times(int num)
    {
        // Removes any earlier counter so only one number sprite is shown.
        Dis_show_times();
        times_obj = Instantiate(UiManager.UiManager_instance.show_timws_obj, transform.position + new Vector3(0.1f, -0.1f, 0f), Quaternion.identity);
        times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[num];
        times_obj.transform.parent = transform;
    }
    /// <summary>
    /// 销毁回合数
    /// </summary>
    private void Dis_show_times()
    {
        if (times_obj != null)
        {
            Destroy(times_obj.gameObject);
        }
    }
    /// <summary>
    /// 移动得到的id,过程中派生类有所区分
    /// </summary>
    /// <param name="face"></param>
    /// <param name="move_flag"></param>
    /// <returns></returns>
    public override bool move_by_id(int face, bool move_flag)
    {
        // A move that is not forced, while the facing is not yet reached, only turns the enemy.
        // The turn is spent, wait_move tells policing to keep this facing, and moving later syncs
        // old_face so the next call goes through.
        if (!move_flag && old_face != Face && time_stun <= 0)//避免与玩家相对移动时形成冲撞
        {
            wait_move = true;
            is_can_move = false;
            return false;
        }
        else
        {
            // While the player is hidden, stepping into the player's cell is stopped. The player
            // is revealed, the view is redrawn and checked, and false is returned whether or not
            // the player is seen.
            if (playerMove.instan.stealth_flag || playerMove.instan.stealth_turn > 0 || playerMove.instan.stealth_flag1)
            {
                int id = map.map_instance.get_map_id_by_face(map_id, face);
                if (id == playerMove.instan.map_id)
                {
                    playerMove.instan.stealth_find();
                    EyeView(Face);
                    if (check_view())
                    {
                        GameObject find_warn_clone;
                        find_warn_clone = Instantiate(find_warn, transform.position + new Vector3(0.1f, 0.2f, 0f), Quaternion.identity);
                        find_warn_clone.transform.parent = transform;
                        // The alert icon removes itself after 0.8 seconds.
                        Destroy(find_warn_clone, 0.8f);
                        UiManager.UiManager_instance.show_game_note("你被发现，隐身状态失效！");
                        danger_active();
                        // Seen through stealth, the enemy turns toward the player but does not
                        // attack this turn.
                        is_attack = false;
                    }

                    return false;

                }
            }

            return base.move_by_id(face, move_flag);
        }
    }
    public override void die()
    {
        // Death from outside goes through checkDie, so die_flag decides whether a corpse is left.
        checkDie();
    }
}
