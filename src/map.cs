/*
 * Builds and holds a hex grid of map_W by map_H cells stored row by row in wOf. Each row is
 * shifted half a cell, so every cell reaches six neighbours through fixed index offsets. creatdun
 * fills the cells, carves a route from player to exit and spawns prefabs. It also fills the road,
 * enemy_pool and wall_pool lists that the spawn methods draw from and empty. Other scripts read
 * and change cell codes through the public methods. creat_map_path_finding floods from the player
 * so each reached cell stores the face that steps toward it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class map : MonoBehaviour
{
    /// <summary>
    /// Never assigned, so it holds 0; this is the code for interior walls made by generation and by
    /// map_set_wall.
    /// </summary>
    int map_wall;
    public static map map_instance=null;

    /// <summary>
    /// Cell codes in wOf: is_move blocks any code divisible by 4 (0, 4, 8, 12, 16), so codes 1 and
    /// 2 are walkable while people, border wall and exit are not.
    /// </summary>
    int map_road = 2;
    int map_road1 = 1;
    int map_people = 8;

    /// <summary>
    /// Per cell, the face (0 to 5) that steps toward the player; -1 marks the player's cell and -2
    /// a cell not reached.
    /// </summary>
    public int[] map_path_finding;

    int map_wall1 = 12;
    int map_wall2 = 4;

    int map_exit = 16;

    /// <summary>
    /// Flood cost from the player for each reached cell; select_path sets 9999 on the cell it
    /// routes.
    /// </summary>
    public int[] map_path_len;

    public GameObject[] resource_box;
    public GameObject[] resource_obj;
    public GameObject[] floorbrick;
    public GameObject[] wall_edge;
    public GameObject[] enemy_obj;
    public GameObject[] action_thing_obj;
    public GameObject[] exit;
    public GameObject[] entrance;
    public GameObject[] wall;

    public Transform managergobj;
    public Transform manager_ememy;
    public Transform manager_resource;
    public Transform manager_thing;
    public Transform manager_action_thing;

    //地图信息
    public int map_W = 16;
    public int map_H = 16;

    public float obj_w = 0.56f;
    public float obj_h = 0.5f;
    /// <summary>
    /// World position of each cell index, filled in the same order as wOf.
    /// </summary>
    List<Vector3> gridposition = new List<Vector3>();   //位置
    public List<int> wOf = new List<int>();    //地图存储的数字

    Vector3 player_position = new Vector3(0,0,0);
    Vector3 exit_position = new Vector3(0, 0, 0);

    //图
    int index_player; //player 的位置
    /// <summary>
    /// Break-through candidates around the last cell graph_connect handled; cleared before each
    /// mark_road, so only that cell's neighbours are ever picked.
    /// </summary>
    List<int> stack_wall = new List<int>();
    Stack<int> stack_floor = new Stack<int>();
    /// <summary>
    /// Cells connected during generation, minus player and exit; resource_generate removes each
    /// cell it uses.
    /// </summary>
    public List<int> road = new List<int>();

    Queue<int> queue_path = new Queue<int>();
    int index_exit;
    /// <summary>
    /// Cells eligible for enemies and non-floor wall cells eligible for monitors; each spawn
    /// removes its cell.
    /// </summary>
    List<int> enemy_pool = new List<int>();
    List<int> wall_pool = new List<int>();
    public GameObject map_black;
    public GameObject map_black1;

    void Awake()
    {
        if (map_instance == null)
        {
            map_instance = this;
        }
        else if (map_instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start () {
        // One entry per cell; -2 marks every cell unreached.
        map_path_finding = new int[map_W * map_H];
        map_path_len = new int[map_W * map_H];
        init_map_path(map_path_finding);
        init_map_path(map_path_len);
        
	}


    public void init()
    {
        manager_resource = new GameObject("manager_resource").transform;
    }

    public void init_map_path(int[] array)
    {
        for (int i=0;i<array.Length;i++)
        {
            array[i] = -2;
        }
    }

    public void init_map_path_finding()
    {
        init_map_path(map_path_finding);
    }

    /// <summary>
    /// Takes one neighbour into the flood only if it is unreached and is road or people. It stores
    /// the opposite face, (face + 3) % 6, which leads back toward the expanded cell. Its cost is w
    /// + 1, or w + 9 when occupied, so routes favour free cells. A cell is queued once, so it keeps
    /// the cost from the first neighbour that reached it.
    /// </summary>
    void mark_face_fun(int map_id,int face,int w,int listcount)
    {
        int new_m_id = get_map_id_by_face(map_id,face);
        if (new_m_id >= listcount)
            return;
        if (map_path_finding[new_m_id] != -2)
        {
            return;
        }
        if (wOf[new_m_id] == this.map_road || wOf[new_m_id] == this.map_people)
        {
            map_path_finding[new_m_id] = (face + 3) % 6;
            if (wOf[new_m_id] == this.map_people)
            {
                map_path_len[new_m_id] = w + 9;
            }
            else
            {
                map_path_len[new_m_id]= w + 1;
            }
            queue_path.Enqueue(new_m_id);
        }
    }

    /// <summary>
    /// Points map_id at the neighbour already reached (code -1 or more) with the lowest cost; on
    /// equal costs the lower face wins. For costs 5, 3, 3 on faces 0, 2, 4 it picks face 2. With no
    /// reached neighbour the cell gets -2. Its own cost becomes 9999, so later calls from other
    /// cells avoid it.
    /// </summary>
    public void select_path(int map_id)
    {
        int index = -2;
        int time = 10000;
        for (int i = 0; i < 6; i++)
        {
            int pos = get_map_id_by_face(map_id, i);
            if (map_path_finding[pos] >= -1 && map_path_len[pos] < time)
            {
                time = map_path_len[pos];
                index = i;
            }
        }
        map_path_finding[map_id] = index;
        map_path_len[map_id] = 9999;
    }

    void mark_face(int map_id,int w)
    {
        int listcount = map_path_finding.Length;

        mark_face_fun(map_id, 0, w, listcount);
        mark_face_fun(map_id, 1, w, listcount);
        mark_face_fun(map_id, 2, w, listcount);
        mark_face_fun(map_id, 3, w, listcount);
        mark_face_fun(map_id, 4, w, listcount);
        mark_face_fun(map_id, 5, w, listcount);

    }

    /// <summary>
    /// Breadth-first flood over road and people cells only; code 1, walls and the exit are never
    /// entered. Run init_map_path_finding first, because only cells still at -2 are taken.
    /// </summary>
    public void creat_map_path_finding(int player_id)
    {
        map_path_finding[player_id] = -1;
        map_path_len[player_id] = 0;
        queue_path.Enqueue(player_id);
        while (true)
        {
            if (queue_path.Count > 0)
            {
                int id = queue_path.Dequeue();
                int w = map_path_len[id];
                mark_face(id,w);
            }
            else
            {
                break;
            }
        }
    }

    public int get_path_finding_id(int map_id)
    {
        return map_path_finding[map_id];
    }

    //地图生成
    public void creatdun(int flag)
    {
        // Order matters: random cells, smoothing, border, player and exit, carving, then prefabs.
        // flag picks the floorbrick, wall_edge, exit and entrance entries and the pair
        // wall[2*flag] and wall[2*flag+1].
        initialiselist();
        born();
        wallborn();
        set_playerAndExit_position();
        graph_connect();//生成地图通道
        boardstep(flag);
    }

    void set_playerAndExit_position()
    {
        // Player at row 1, column 1 and exit at row H-2, column W-2, just inside the border; on a
        // 16 by 16 map these are cells 17 and 238. Both become code 1 so graph_connect can flood
        // them.
        index_player = map_W + 1;
        player_position = gridposition[index_player];
        wOf[index_player] = map_road1;
        index_exit = wOf.Count - map_W - 2;
        wOf[index_exit] = map_road1;
        exit_position = gridposition[index_exit];
    }

    /// <summary>
    /// Places up to n random resource_box prefabs under a fresh container, each on a different road
    /// cell; stops early once road is empty.
    /// </summary>
    public void resource_generate(int n)
    {
        manager_resource = new GameObject("manager_resource").transform;
        for (int i = 0; i < n; i++)
        {
            if (road.Count <= 0)
            {
                return;
            }
            int index = Random.Range(0, resource_box.Length);
            GameObject toInstantiate = resource_box[index];
            int x = Random.Range(0, road.Count);
            int pos = road[x];
            road.RemoveAt(x);
            GameObject instance = Instantiate(toInstantiate, gridposition[pos], transform.rotation);
            instance.transform.parent = manager_resource;
        }
    }

    public void resource_generate_ById(int id,int pos)
    {
        GameObject toInstantiate;
        toInstantiate = SKILL_manager.skill_instance.skill_list[id].resource_obj;
        GameObject instance = Instantiate(toInstantiate, gridposition[pos], transform.rotation);
        instance.transform.parent = manager_resource;
    }

    /// <summary>
    /// All n random resource_obj prefabs land on the same cell; the container is created only if
    /// missing.
    /// </summary>
    public void resource_generate1(int n,int pos)
    {
        if(manager_resource==null)
            manager_resource = new GameObject("manager_resource").transform;
        for (int i = 0; i < n; i++)
        {            var x = Random.Range(0, resource_obj.Length);
                var toInstantiate = resource_obj[x];
                var instance = Instantiate(toInstantiate, gridposition[pos], transform.rotation);
                instance.transform.parent = manager_resource;

        }
    }

    public int get_a_position_for_player()
    {
        
        return index_player;
    }

    Vector3 get_a_position_for_exit()
    {
        return exit_position;
    }

    //地图矩阵初始化
    void initialiselist()
    {
        // Each row starts half a cell further right than the one below, matching facepoint: row 2,
        // column 0 sits at x = 1.5 * obj_w. Cells are appended, so the lists must be empty first.
        float add_w = 0;
        for(int i = 0;i < map_H;i++)
        {
            add_w += obj_w / 2;
            for(int j = 0;j < map_W;j++)
            {
                // About 45% of cells start as wall (code 0), the rest as code 1.
                if (Random.value < 0.45)
                {
                    wOf.Add(map_wall);
                }
                else
                {
                    wOf.Add(map_road1);
                }
                gridposition.Add(new Vector3(j * obj_w+add_w, i * obj_h, 0f));
            }
        }
    }

    //围墙
    void wallborn()
    {
        // Forces the first and last rows and columns to code 12, overwriting any earlier value.
        int W = map_W;
        for (int i = 0; i < wOf.Count; i++)
        {
            if (i < W || i >= wOf.Count - W)
            {
                wOf[i] = map_wall1;
            }
            if (i % W == 0 || (i + 1) % W == 0)
            {
                wOf[i] = map_wall1;
            }
        }
    }

    void born()
    {
        // Two smoothing passes over interior cells, updated in place so later cells see earlier
        // changes. A wall with fewer than 4 wall neighbours becomes code 1. A non-wall with more
        // than 4 code 1 neighbours becomes wall.
        int W = map_W;
        int n=2;
        for (int j = 0; j < n; j++)
        {
            for (int i = 0; i < wOf.Count; i++)
            {
                if (i < W || i >= wOf.Count - W)
                {
                    continue;
                }
                if (i % W == 0 || (i + 1) % W == 0)
                {
                    continue;
                }

                if (wOf[i] == map_wall)
                {
                    int ctWW = wallcount(wOf, i, 0);
                    if (ctWW < 4)
                    {
                        wOf[i] = map_road1;
                    }
                }
                else
                {
                    int ctW = wallcount(wOf, i, 1);
                    if (ctW > 4)
                    {
                        wOf[i] = map_wall;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts the six neighbours of i whose code equals flag, using get_map_id_by_face's offsets;
    /// first and last column cells return 0.
    /// </summary>
    int wallcount(List<int> list, int i, int flag)
    {
        int ct = 0;
        int W = map_W;
        int WW = W - 1;
        int listcount = list.Count;

        if (i % W != 0 && (i + 1) % W != 0)
        {

            //相邻位置
            if (i - 1 >= 0 && list[i - 1] == flag)
            {
                ct++;
            }

            if (i + WW < listcount && list[i + WW] == flag)
            {
                ct++;
            }

            if (i + W < listcount && list[i + W] == flag)
            {
                ct++;
            }

            if (i + 1 < listcount && list[i + 1] == flag)
            {
                ct++;
            }

            if (i - WW >= 0 && list[i - WW] == flag)
            {
                ct++;
            }

            if (i - W >= 0 && list[i - W] == flag)
            {
                ct++;
            }
        }
        return ct;
    }

    /// <summary>
    /// Face offsets: 0 left, 1 up-left (+W-1), 2 up-right (+W), 3 right, 4 down-right (-(W-1)), 5
    /// down-left (-W). Opposite faces differ by 3. Any other face gives -1, and results are not
    /// range-checked.
    /// </summary>
    public int get_map_id_by_face(int now_map_id, int face)
    {
        int new_map_id = now_map_id;
        int W = map_W;
        int WW = W - 1;
        switch (face)
        {
            case 0:
                new_map_id -= 1;
                break;
            case 1:
                new_map_id += WW;
                break;
            case 2:
                new_map_id += W;
                break;
            case 3:
                new_map_id += 1;
                break;
            case 4:
                new_map_id -= WW;
                break;
            case 5:
                new_map_id -= W;
                break;
            default:
                new_map_id = -1;
                break;
        }
        return new_map_id;
    }

    /// <summary>
    /// Negative ids are not movable. With move_flag, a code 0 wall counts as passable. Otherwise a
    /// code divisible by 4 blocks, such as 8 for a person or 16 for the exit, while 1 and 2 pass.
    /// </summary>
    public bool is_move(int map_id,bool move_flag)
    {
        if (map_id < 0)
            return false;
        int nowNum = wOf[map_id];
        if (move_flag && nowNum == map_wall)
            return true;
        if (nowNum % 4 == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The old cell becomes road and the new one people, so is_people and the flood follow the
    /// mover.
    /// </summary>
    public void update_map_id_by_move(int old_map_id, int new_map_id)
    {
        wOf[old_map_id] = map_road;
        wOf[new_map_id] = map_people;
    }

    /// <summary>
    /// Setting road hides the occupant from is_people and lets the flood pass; dis_stealth restores
    /// the people code.
    /// </summary>
    public void set_stealth(int map_id)
    {
        wOf[map_id] = map_road;
    }
    public void dis_stealth(int map_id)
    {
        wOf[map_id] = map_people;
    }

    public void update_map_id_by_die(int old_map_id)
    {
        wOf[old_map_id] = map_road;
    }

    //生成墙体
    void boardstep(int flag)
    {
        managergobj = new GameObject("managergobj").transform;
        int j = flag;

        GameObject toInstantiate = floorbrick[j];
        GameObject wallInstantiate = wall_edge[j];

        for (int i = 0; i < wOf.Count; i++)
        {
            GameObject toIn = toInstantiate;
            // Each interior wall draws one of its set's two wall prefabs. One tagged floor makes
            // the cell walkable road; any other keeps the wall and lists it in wall_pool for
            // set_monitor.
            if (wOf[i] == map_wall)
            {
                j = Random.Range(flag*2,flag*2+2);
                GameObject newwall = wall[j];
                toIn = newwall;
                if (newwall.transform.tag == "floor")
                    wOf[i] = map_road;
                if (newwall.transform.tag != "floor")
                {
                    wall_pool.Add(i);
                }
            }
            else if (wOf[i] == map_wall1)
            {
                toIn = wallInstantiate;
            }

            GameObject instance = Instantiate(toIn, gridposition[i], transform.rotation);
            instance.transform.parent = managergobj;
            // When is_black is 1, a map_black overlay also goes on every cell.
            if (GameManage.instance.is_black == 1)
            {
                instance = Instantiate(map_black, gridposition[i], transform.rotation);
                instance.transform.parent = managergobj;
            }
        }
        Vector3 pos = get_a_position_for_exit();
        GameObject instan = Instantiate(exit[flag], pos, transform.rotation);
        instan.transform.parent = managergobj;
        // Code 16 makes the exit blocked for is_move and closed to the flood.
        wOf[index_exit] = map_exit;
        pos = player_position;

        GameObject insta = Instantiate(entrance[flag], pos, transform.rotation);
        insta.transform.parent = managergobj;
    }

    //地图生成
    void mark_road_fun(int i,int listcount)
    {
        // A code 1 neighbour becomes road and joins the flood stack. Anything else outside the
        // border rows and columns, including cells already road, becomes a break-through
        // candidate.
        if (i < listcount && wOf[i] == map_road1)
        {
            wOf[i] = map_road;
            stack_floor.Push(i);
        }
        else
        {
            if(i>=map_W && i<= listcount - map_W && i % map_W != 0 && (i + 1) % map_W != 0) {
                stack_wall.Add(i);
            }
        }
    }

    void mark_road(int i)
    {
        int W = map_W;

        int WW = W - 1;
        int listcount = wOf.Count;
        mark_road_fun(i + WW, listcount);
        mark_road_fun(i + W, listcount);
        mark_road_fun(i - W, listcount);
        mark_road_fun(i + 1, listcount);
        mark_road_fun(i - 1, listcount);
        mark_road_fun(i - WW, listcount);
    }

    /// <summary>
    /// Depth-first flood from the player turning code 1 cells to road and recording them. When the
    /// stack empties, it carves a random non-border neighbour of the last cell into road and
    /// continues there, tunnelling onward. It stops after the exit cell is handled or when no
    /// candidate remains.
    /// </summary>
    void graph_connect()
    {
        int pos = index_player;
        wOf[pos] = map_road;
        stack_floor.Push(pos);
        while (true)
        {
            if (stack_floor.Count > 0)
            {
                pos = stack_floor.Pop();
                road.Add(pos);
                // Enemy cells lie past index 4*map_W and either below 80 or in columns 0 to 4; on
                // a 16 wide map that is cells 65 to 79 plus the first five columns from row 5 up.
                if(pos>4*map_W)
                {
                    if (pos < 80 || pos % map_W < 5)
                    {
                        enemy_pool.Add(pos);
                    }
                }

            }
            else if(stack_wall.Count>0)
            {
                int n = Random.Range(0, stack_wall.Count);
                pos = stack_wall[n];
                // The candidates include cells already visited as road. Those are walked through
                // again but not added to road and enemy_pool a second time.
                if (wOf[pos] != map_road)
                {
                    wOf[pos] = map_road;
                    road.Add(pos);
                    if (pos > 4 * map_W)
                    {
                        if (pos < 80 || pos % map_W < 5)
                        {
                            enemy_pool.Add(pos);
                        }
                    }
                }
            }
            else
            {
                break;
            }
            if (pos == index_exit)
            {
                // At the exit the stack is drained while flooding continues from each drained
                // cell, so every code 1 cell joined to this region is recorded but no more walls
                // are carved.
                while(stack_floor.Count>0)
                {
                    pos = stack_floor.Pop();
                    road.Add(pos);
                    if (pos > 4 * map_W)
                    {
                        if (pos < 80 || pos % map_W < 5)
                        {
                            enemy_pool.Add(pos);
                        }
                    }
                    stack_wall.Clear();
                    mark_road(pos);
                }
                break;
            }
            stack_wall.Clear();
            mark_road(pos);
        }
        // So resources never spawn on the player or exit cell.
        road.Remove(index_player);
        road.Remove(index_exit);
    }

    public void set_enemy(int n, List<Enemy> enemy_list,int flag,int flag1)
    {
        manager_ememy = new GameObject("managerenemy").transform;
        for (int i = 0;i < n; i++)
        {
            if (road.Count <= 0)
            {
                return;
            }
            // Integer Random.Range excludes the top, so m is 1 to 6. A roll up to flag1 picks
            // enemy_obj[flag*3+2], otherwise flag*3 or flag*3+1; with flag1 2, one enemy in three
            // gets the third type.
            var m = Random.Range(1, 7);
            if(m <= flag1)
            {
                m = flag * 3 + 2;
            }
            else
            {
                m = Random.Range(flag * 3, flag * 3 + 2);
            }
            GameObject toInstantiate = enemy_obj[m];
            if(enemy_pool.Count==0)
            {
                break;
            }
            m= Random.Range(0, enemy_pool.Count);
            int pos = enemy_pool[m];
            // The enemy's cell gets the people code and leaves the pool, so no two enemies share
            // it.
            wOf[pos] = map_people;
            enemy_pool.RemoveAt(m);
            GameObject instance = Instantiate(toInstantiate, gridposition[pos], transform.rotation);
            instance.GetComponent<Enemy>().init(pos);
            instance.transform.parent = manager_ememy;
        }
    }

    /// <summary>
    /// Places up to n action_thing_obj[flag] objects on distinct non-floor wall cells, passing each
    /// its cell through eyeObj.init.
    /// </summary>
    public void set_monitor(int n, int flag)
    {
        manager_action_thing = new GameObject("action_thing_list").transform;
        for (int i = 0; i < n; i++)
        {
            if (wall_pool.Count <= 0)
            {
                return;
            }
            GameObject toInstantiate = action_thing_obj[flag];
            var m = Random.Range(0, wall_pool.Count);
            int pos = wall_pool[m];
            wall_pool.RemoveAt(m);
            GameObject instance = Instantiate(toInstantiate, gridposition[pos], transform.rotation);
            instance.GetComponent<eyeObj>().init(pos);
            instance.transform.parent = manager_action_thing;
        }
    }

    /// <summary>
    /// Must run before creatdun is called again, because the generation steps append to wOf and
    /// gridposition instead of replacing them.
    /// </summary>
    public void clear_map()
    {
        wOf.Clear();
        gridposition.Clear();
        stack_wall.Clear();
        queue_path.Clear();
        road.Clear();
        enemy_pool.Clear();
        wall_pool.Clear();
        init_map_path_finding();
        if (manager_resource!=null)
        {
            Destroy(manager_resource.gameObject);
        }
        if (managergobj != null)
        {
            Destroy(managergobj.gameObject);
        }
        if (manager_ememy != null)
        {
            Destroy(manager_ememy.gameObject);
        }
        if(manager_action_thing!= null)
        {
            Destroy(manager_action_thing.gameObject);
        }
        // The skill container is replaced at once by an empty one, while the other containers are
        // only created again by the next build.
        if (SKILL_manager.skill_instance.manager_skill_obj != null)
        {
            Destroy(SKILL_manager.skill_instance.manager_skill_obj.gameObject);
            SKILL_manager.skill_instance.manager_skill_obj = new GameObject("manager_skill_obj").transform;
        }
    }


    //对外接口
    public Vector3 get_position_by_id(int map_id)
    {
        return gridposition[map_id];
    }

    /// <summary>
    /// True for road (2) and people (8); code 1 cells left unconnected by generation return false.
    /// </summary>
    public bool is_road(int map_id)
    {
        if (wOf[map_id] == map_people || wOf[map_id] == map_road)
        {
            return true;
        }
        return false;
    }

    public bool is_people(int map_id)
    {
        if (wOf[map_id] == map_people)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// World offset to the neighbour on face, matching get_map_id_by_face; any other face gives
    /// zero.
    /// </summary>
    public Vector3 facepoint(int face)
    {
        
        Vector3 points =new Vector3(0,0,0);
        switch(face)
        {
            case 0: //向左
                points = new Vector3(-obj_w, 0, 0);
                break;
            case 1://向左上
                points = new Vector3(-obj_w/2, obj_h,0);
                break;
            case 2://向右上
                points = new Vector3(obj_w/2, obj_h, 0);
                break;
            case 3://向右
                points = new Vector3(obj_w, 0, 0);
                break;
            case 4://向右下
                points = new Vector3(obj_w/2, -obj_h, 0);
                break;
            case 5://向左下
                points = new Vector3(-obj_w/2, -obj_h, 0);
                break;
        }
        return points;
    }

    void teach_boardstep()
    {
        managergobj = new GameObject("managergobj").transform;
        GameObject toInstantiate = floorbrick[0];
        GameObject wallInstantiate = wall_edge[0];

        for (int i = 0; i < wOf.Count; i++)
        {
            GameObject toIn = toInstantiate;
            // The tutorial layout marks interior walls with code 3, all drawn with wall[0].
            if (wOf[i] == 3)
            {
                GameObject newwall = wall[0];
                toIn = newwall;
                if (newwall.transform.tag == "floor")
                    wOf[i] = map_road;
                if (newwall.transform.tag != "floor")
                {
                    wall_pool.Add(i);
                }
            }
            else if (wOf[i] == map_wall1)
            {
                toIn = wallInstantiate;
            }

            GameObject instance = Instantiate(toIn, gridposition[i], transform.rotation);
            instance.transform.parent = managergobj;
        }
        Vector3 pos = get_a_position_for_exit();

        GameObject instan = Instantiate(teach_manager.t_instance.exit_teach, pos, transform.rotation);
        instan.transform.parent = managergobj;
        // In the tutorial the exit cell stays walkable road and is not blocked.
        wOf[index_exit] = map_road;
        pos = player_position;

        GameObject insta = Instantiate(entrance[0], pos, transform.rotation);
        insta.transform.parent = managergobj;
    }

    /// <summary>
    /// ws is read row by row and needs at least map_W * map_H codes; wallborn overwrites its border
    /// afterwards.
    /// </summary>
    void Teach_initialiselist(int[] ws)
    {
        float add_w = 0;
        int j = 0;
        for (int i = 0; i < map_H; i++)
        {
            add_w += obj_w / 2;
            for (int k = 0; k < map_W; k++)
            {
                wOf.Add(ws[j]);
                j++;
                gridposition.Add(new Vector3(k * obj_w + add_w, i * obj_h, 0f));
            }
        }
    }

    /// <summary>
    /// Skips smoothing and carving, so ws is used as given apart from the border, player and exit
    /// cells.
    /// </summary>
    public void teach_creatdun(int[] ws)
    {
        Teach_initialiselist(ws);
        wallborn();
        set_playerAndExit_position();
        teach_boardstep();
    }

    public void set_t_enemy(int pos)
    {
        wOf[pos] = map_people;
    }

    /// <summary>
    /// Places wall[0] at the world position under the map container; cell codes are unchanged.
    /// </summary>
    public void ice_to_water(Vector3 pos)
    {
        GameObject newobj = Instantiate(wall[0],pos , transform.rotation);
        newobj.transform.parent = managergobj;
    }

    public void map_set_wall(int pos)
    {
        wOf[pos] = map_wall;
    }

    public void map_set_road(int pos)
    {
        wOf[pos] = map_road;
    }

    public void map_set_wall(int map_id, int face)
    {
        map_set_wall(get_map_id_by_face(map_id, face));
    }

    public void map_set_road(int map_id, int face)
    {
        map_set_road(get_map_id_by_face(map_id, face));
    }

}
