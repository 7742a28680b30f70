/*
 * Runs one game session: it builds each dungeon floor through map, places the player through
 * playerMove and drives a turn cycle from Update. A round goes player, then environment objects
 * with flag false, then enemies, then environment objects again with flag true, then back to the
 * player. The enemy and environment phases run as coroutines, and their busy flags keep Update
 * idle until they end. Floors are counted by lever_num, grouped into stages of mini_max_lever
 * floors, and stored in PlayerPrefs on each next(). Tutorial mode replaces the turn cycle with
 * teach_update, which walks a step counter held by teach_manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//游戏管理器，负责游戏过程,从游戏开始到结束
public class GameManage : MonoBehaviour//每个场景都应该拥有一个游戏管理器
{
    //单例模式
    public static GameManage instance = null;        //静态实例，允许其它脚本调用该脚本 

    //---------------------------游戏重要属性
    public int lever_num = 6;           //怪物数目
    /// <summary>
    /// lever_num counts floors from 0. With max_lever 2 and mini_max_lever 4, Update ends the game
    /// once lever_num reaches 8. lever_num / mini_max_lever gives the stage passed to map, and
    /// lever_num % mini_max_lever + 1 gives the floor inside it: lever_num 5 gives stage 1, floor
    /// 2.
    /// </summary>
    public int max_lever = 2;           //游戏关卡数目
    public int mini_max_lever = 4;      //每关卡层数
    /// <summary>
    /// When Update sees true it starts UI_Pause and sets pause, so later frames return before
    /// reaching this check and the coroutine starts only once.
    /// </summary>
    public bool Stop;                   //控制过关，true为过关
    public bool pause;                  //暂停
    /// <summary>
    /// playerturn, action_thing_turn and enemy_turn request the next phase. Update checks them in
    /// that order, and only while neither busy flag below is set.
    /// </summary>
    public bool playerturn;             //角色回合
    public bool enemy_turn;             //敌人回合
    public bool action_thing_turn;      //物体回合
    public bool is_teach;               //是否为教学模式
    /// <summary>
    /// Set just before enemy_action starts and cleared at its end; while true, Update returns
    /// early, so no other phase can start in the middle of the coroutine.
    /// </summary>
    public bool enemy_is_action;        //敌人行动时为 true 结束时为 false
    public bool action_thing_is_action; //环境物体行动时 ture 结束时为 false
    /// <summary>
    /// Set false on every frame of the player's turn and true at the end of enemy_action. When an
    /// environment pass finishes, true hands the turn to the player and false hands it to the
    /// enemies.
    /// </summary>
    public bool flag;                   //环境物体行动完毕后是否切换角色行动还是敌人行动
    public int enemy_num = 6;           //敌人数量
    private GameObject player;          //角色

    /// <summary>
    /// Handed to Map.set_enemy when a floor is built; every enemy phase walks it in list order.
    /// </summary>
    public List<Enemy> Enemy_list = new List<Enemy>();  //地图中的敌人 Enemy.cs
    public map Map;                                     //地图
    /// <summary>
    /// Each entry must carry a Dynamic_env component, because the environment pass fetches it from
    /// every entry; magic_boom adds itself here in Awake.
    /// </summary>
    public List<GameObject> action_thing = new List<GameObject>();  //地图中环境物体 Dynamic_env.cs
    /// <summary>
    /// Passed to each enemy that is not stunned, through receive_danger, when the player has been
    /// found.
    /// </summary>
    public Vector3 plater_position;         //角色位置
    public int player_id;                   //角色当前地图坐标
    /// <summary>
    /// enemy_action broadcasts at most one of these three alert flags per enemy phase, in the order
    /// found, warn, normal, and clears the one it handled.
    /// </summary>
    public bool is_player_be_find;          //角色是否被敌人寻找到
    public bool tell_normal;                //提醒为正常
    public bool is_warn;                    //发出警报
    public bool is_next;                    //是否进入下一关
    public bool suc_flag;                   //是否完成游戏
    /// <summary>
    /// -1 means nothing was left behind. next() drops any other id as a resource on the player's
    /// new start cell, then resets this field to -1.
    /// </summary>
    public int bag_over_res_id = -1;        //错失地图资源
    /// <summary>
    /// Counts the running passes of action_thing_action_to_balance, nested ones included; only the
    /// pass that brings the count back to zero chooses the next phase.
    /// </summary>
    public int temp_num;                    //环境物体行动状态代理计数

    //------------------游戏动作-------
    public bool playerturn_flag;            //角色是否是从物体行动阶段和敌人行动阶段切换,false表示已切换
    /// <summary>
    /// Stays false until 0.2 seconds after Start; until then, begin_game and cotinue_Game do
    /// nothing.
    /// </summary>
    public bool game_action;                //游戏启动开关
    //-------------罪恶累加
    public int enemy_skill_num;             //罪恶值累加
    public int is_black;                    //是否进入黑暗地，敌人视野，角色视野扩大

    //-----------奖励技能库(至少3个)
    public int[] skill_id_list;

    //难度
    public int difficult;

    //背景音乐控制
    public AudioSource BGM_audio;
    /// <summary>
    /// set_bgm indexes this array; an index at or past its length stops the music instead.
    /// </summary>
    public AudioClip[] BGM_clip;

    /// <summary>
    /// A second GameManage destroys its own GameObject, so instance keeps pointing at the first
    /// one.
    /// </summary>
    private void Awake()       //初始化单例模式
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        playerturn = false;
        playerturn_flag = false;
        // Update does nothing while pause is true, so no turn logic runs until a new game, a
        // continued game or the tutorial clears it.
        pause = true;
        // GetInt returns 0 when no difficulty has been saved.
        difficult = PlayerPrefs.GetInt("difficult_save");
    }

    private void manager_init()
    {
        is_player_be_find = false;
        tell_normal = false;
        is_warn = false;
        is_next = false;
    }

    /// <summary>
    /// Empties the environment list so the turn loop no longer walks objects from the previous
    /// floor, and clears the UI log.
    /// </summary>
    private void manager_clear()
    {
        action_thing.Clear();
        UiManager.UiManager_instance.clear_log();
    }

    private void Start()
    {
        // Requires an object tagged Player in the scene; the new-game paths activate it later.
        player = GameObject.FindGameObjectWithTag("Player");
        //获得地图对象实例
        Map = GetComponent<map>();

        //ui初始化
        UiManager.UiManager_instance.UI_Home_init();

        // A missing bgm_num reads as 0, so the first clip plays. A missing volume defaults to 0.5.
        int num = PlayerPrefs.GetInt("bgm_num");
        set_bgm(num);
        float value = PlayerPrefs.GetFloat("BGM_value", 0.5f);
        set_bgm_value(value);

        //延迟开启
        StartCoroutine(game_delay());
    }

    //重新开始游戏
    public void rebegin_game()
    {
        //清除存档
        playerMove.instan.del_save();
        //重置管理器
        lever_num = 0;
        enemy_skill_num = 0;
        enemy_skill_num_ui_update();
        is_black = 0;
        manager_init();
        is_teach = false;
        UiManager.UiManager_instance.Init();

        UiManager.UiManager_instance.lever_show(lever_num + 1);     //关卡数初始化
        SKILL_manager.skill_instance.SKILL_init();      //技能初始化

        // The old floor and Enemy_list are cleared before creatdun and set_enemy run, and
        // set_enemy receives Enemy_list for the new floor.
        Map.clear_map();

        //act管理初始化

        Stop = false;
        enemy_turn = false;
        action_thing_turn = false;
        enemy_is_action = false;
        action_thing_is_action = false;
        is_player_be_find = false;

        //容器初始化
        Enemy_list.Clear();
        manager_clear();

        //地牢初始化
        Map.creatdun(lever_num / mini_max_lever);           //建立迷宫

        //敌人初始化
        Map.set_enemy(enemy_num, Enemy_list, lever_num / mini_max_lever, (lever_num) % mini_max_lever + 1);     //设置敌人1-6个

        //监视器初始化
        Map.set_monitor(2, lever_num / mini_max_lever);

        //资源点初始化
        Map.resource_generate(2 + Random.Range(0, 3));

        //角色初始化
        player_id = Map.get_a_position_for_player();
        // The player's cell is requested only after enemies, monitors and resources are placed.
        // resource_generate above gets 2 + Random.Range(0, 3), which is 2 to 4 because the integer
        // Range excludes its maximum.
        playerMove.instan.player_init(player_id);
        playerMove.instan.is_action = false;

        // Enemies set up their sight only after the player has been placed.
        enemy_init();
        player.SetActive(true);
        // Setting both flags makes the next Update run the start-of-turn steps once and then give
        // control to the player.
        playerturn = true;
        playerturn_flag = true;
        UiManager.UiManager_instance.UI_game_begin_init();
        player_OF_skill_init();
        suc_flag = false;
        pause = false;
        bag_over_res_id = -1;
    }

    //进入下一关
    public void next()
    {
        // On difficulty 0 the player gains 2 power on each floor and the threshold rises from 10
        // to 20 sins. At or above the threshold is_black becomes 1, and nothing in this method
        // sets it back, so fog stays on for later floors.
        int max_enemy_skill_num = 10;
        if (difficult == 0)
        {
            playerMove.instan.add_power(2);
            max_enemy_skill_num = 20;
        }
        if (enemy_skill_num >= max_enemy_skill_num)
        {
            is_black = 1;
            UiManager.UiManager_instance.show_game_note_add("罪恶值过高，进入迷雾模式！");
        }
        // Saving happens before the floor is rebuilt. It writes the current lever_num, sin count
        // and fog flag, then the UI and player data.
        save_game();
        manager_init();
        is_teach = false;
        instance.Stop = true;

        //地图初始化
        Map.clear_map();

        //act管理初始化
        Stop = false;
        enemy_turn = false;
        action_thing_turn = false;
        enemy_is_action = false;
        is_player_be_find = false;
        action_thing_is_action = false;

        //容器初始化
        Enemy_list.Clear();
        manager_clear();

        //地牢初始化
        Map.creatdun(lever_num / mini_max_lever);           //建立迷宫

        //敌人初始化
        Map.set_enemy(enemy_num, Enemy_list, lever_num / mini_max_lever, (lever_num) % mini_max_lever + 1);      //设置敌人数量1-6

        //监视器初始化
        Map.set_monitor(2, lever_num / mini_max_lever);

        //资源点初始化
        Map.resource_generate(2 + Random.Range(0, 3));

        //角色初始化
        player_id = Map.get_a_position_for_player();
        // The left-behind item can be placed only after the player's cell is known, and it goes on
        // that same cell.
        if (bag_over_res_id != -1)
        {
            UiManager.UiManager_instance.show_game_note("背包满！丢下物品！");
            Map.resource_generate_ById(bag_over_res_id, player_id);
            bag_over_res_id = -1;
        }
        // This path uses player_init_by_next, while the new-game paths use player_init.
        playerMove.instan.player_init_by_next(player_id);
        playerMove.instan.is_action = false;

        enemy_init();
        UiManager.UiManager_instance.lever_show(lever_num + 1);
        UiManager.UiManager_instance.next_init();
        UiManager.UiManager_instance.next_del();
        is_next = false;
        playerturn = true;
        playerturn_flag = true;
        pause = false;
    }

    //瞬间开始
    public void begin_game()
    {
        if (game_action)               //有些类中具有DontDestroyOnLoad,所以每次重新加载游戏管理器并没有真正加载
        {
            initGame();
        }
    }

    /// <summary>
    /// Builds floor 0 after wiping the save, in the same order as rebegin_game: map, enemies,
    /// monitors, resources, then the player.
    /// </summary>
    private void initGame()
    {
        //存档格式化
        playerMove.instan.del_save();

        lever_num = 0;         //关卡数
        enemy_skill_num = 0;
        enemy_skill_num_ui_update();
        is_black = 0;
        manager_init();
        is_teach = false;

        SKILL_manager.skill_instance.SKILL_init();      //技能初始化
        UiManager.UiManager_instance.UI_game_begin_init();

        UiManager.UiManager_instance.lever_show(lever_num + 1);     //关卡数初始化

        //地牢初始化
        Map.creatdun(lever_num / mini_max_lever);           //建立迷宫

        //敌人初始化
        Map.set_enemy(enemy_num, Enemy_list, lever_num / mini_max_lever, (lever_num) % mini_max_lever + 1);     //设置敌人1-6个

        //监视器初始化
        Map.set_monitor(2, lever_num / mini_max_lever);

        //行动准备
        enemy_turn = false;
        action_thing_turn = false;
        action_thing_is_action = false;

        //资源点初始化
        Map.resource_generate(2 + Random.Range(0, 3));

        //角色初始化
        player_id = Map.get_a_position_for_player();
        playerMove.instan.player_init(player_id);
        playerMove.instan.is_action = false;

        enemy_init();
        player_OF_skill_init();
        suc_flag = false;
        playerturn = true;
        playerturn_flag = true;
        pause = false;
    }

    //继续游戏
    public void cotinue_Game()
    {
        if (!game_action)
        {
            return;
        }
        // Missing keys read as 0, so without a save this starts floor 0 with no sins and no fog.
        lever_num = PlayerPrefs.GetInt("lever_save");         //关卡数
        enemy_skill_num = PlayerPrefs.GetInt("enemy_skill_num_save");
        enemy_skill_num_ui_update();
        is_black = PlayerPrefs.GetInt("is_black_save");
        manager_init();
        is_teach = false;

        SKILL_manager.skill_instance.SKILL_init();      //技能初始化
        UiManager.UiManager_instance.UI_game_begin_init();

        UiManager.UiManager_instance.lever_show(lever_num + 1);     //关卡数初始化

        //地牢初始化
        Map.creatdun(lever_num / mini_max_lever);           //建立迷宫

        //敌人初始化
        Map.set_enemy(enemy_num, Enemy_list, lever_num / mini_max_lever, (lever_num) % mini_max_lever + 1);     //设置敌人1-6个

        //监视器初始化
        Map.set_monitor(2, lever_num / mini_max_lever);

        //行动准备
        enemy_turn = false;
        action_thing_turn = false;
        action_thing_is_action = false;

        //资源点初始化
        Map.resource_generate(2 + Random.Range(0, 3));

        //角色初始化
        player_id = Map.get_a_position_for_player();
        playerMove.instan.player_init(player_id);
        playerMove.instan.is_action = false;

        enemy_init();
        player_OF_skill_init();
        //角色存档读取在角色初始化后,敌人init要在load前,因为enemy_init对角色的属性初始化归位
        load_game();
        suc_flag = false;
        playerturn = true;
        playerturn_flag = true;
        pause = false;
    }

    /// <summary>
    /// Runs after the player is placed on the new, restarted, continued and next-floor paths.
    /// </summary>
    private void enemy_init()
    {
        for (int i = 0; i < Enemy_list.Count; i++)         //管理器通知敌人，敌人进行视线设置
        {
            Enemy_list[i].eye();
        }
    }

    /// <summary>
    /// Checks run in a fixed priority: finished game, pending floor advance, pause, stop, tutorial,
    /// busy coroutines, and then the phase flags.
    /// </summary>
    private void Update()
    {
        if (suc_flag)
        {
            return;
        }

        // The floor advance waits until the player's turn has ended. Example: lever_num 7 becomes
        // 8, which equals mini_max_lever * max_lever, so the game is won and the save is deleted.
        // From 3 it becomes 4, and next_reward offers a stage reward.
        if (is_next && !playerturn)
        {
            lever_num++;
            if (lever_num >= mini_max_lever * max_lever)
            {
                suc_flag = true;
                playerMove.instan.del_save();
                UiManager.UiManager_instance.suc_show();

                return;
            }
            //技能奖励
            next_reward();

            // Clearing is_next keeps the counter from advancing again on the next frame.
            is_next = false;
            return;
        }

        if (pause)
            return;

        if (Stop)
        {
            StartCoroutine(UiManager.UiManager_instance.UI_Pause());
            pause = true;
            return;
        }

        // In tutorial mode Update returns here, so enemies and environment objects never get a
        // phase.
        if (is_teach)
        {
            teach_update();
            return;
        }

        if (enemy_is_action)             //是敌人行动时，直接返回
        {
            return;
        }
        if (action_thing_is_action)      //是环境物体行动时，直接返回
        {
            return;
        }

        if (playerturn)              //角色行动状态
        {
            if (playerturn_flag)     //角色从环境物体行动状态或敌人行动状态切换
            {
                playerturn_flag = false;
                SKILL_manager.skill_instance.auto_skill_action();//角色一开始可以移动

                //角色状态归位
                playerMove.instan.state_return();   
                playerMove.instan.check_thing();
                playerMove.instan.check_by_turn();   //检测粉末效果
            }
            // This runs on every frame of the player's turn. It arms action_thing_turn with flag
            // false, but the else-if chain acts on that only after playerturn turns false, for
            // example in skip().
            playerMove.instan.player_turn_active();               //告诉角色对象转换角色行动
            action_thing_turn = true;
            flag = false;
        }
        else if (action_thing_turn)      //环境物体行动状态
        {
            playerMove.instan.state_change();         //其他物体行动完毕后，角色完成保存状态行动

            // The busy flag must be set before StartCoroutine. The coroutine runs synchronously up
            // to its first yield, and with no environment objects it finishes at once, clearing
            // the flag and choosing the next phase. Setting the flag afterwards would leave it
            // stuck true.
            action_thing_is_action = true;
            StartCoroutine(action_thing_action_to_balance());
            action_thing_turn = false;
        }
        else if (enemy_turn)             //敌人行动状态
        {
            // The busy flag is set before the coroutine starts for the same reason. The player's
            // collider stays non-trigger during the enemy phase and becomes a trigger again when
            // enemy_action ends.
            enemy_is_action = true;
            //玩家行动完毕后，角色触发器开启准备碰撞
            playerMove.instan.polycoll.isTrigger = false;
            StartCoroutine(enemy_action());
            enemy_turn = false;
        }
    }

    //环境物体统一行动函数
    IEnumerator action_thing_action_to_balance()
    {
        //通知环境物体行动
        temp_num++;
        // Each pass asks every object to act, in list order. When an object starts acting
        // (action() returns true), the pass waits until is_Action() turns false, then starts a
        // fresh pass over the whole list and carries on itself, so objects can respond to what
        // another object just did.
        int i;
        for (i = 0; i < action_thing.Count; i++)
        {
            if (action_thing[i].GetComponent<Dynamic_env>().action() == true)
            {
                while (action_thing[i].GetComponent<Dynamic_env>().is_Action() == true)     //当动态物体处于行动时，等待行动完毕
                {
                    yield return null;
                }
                // The nested pass increments temp_num before its first yield, so this pass
                // finishing first cannot end the phase early.
                StartCoroutine(action_thing_action_to_balance());
                yield return null;
            }
            // Removing an object from the list shifts the rest down, so i-- keeps the next object
            // from being skipped. The GameObject is destroyed 0.5 seconds later. The nested pass
            // may have removed objects already, so i can be past the end.
            if (i < action_thing.Count && action_thing[i].GetComponent<Dynamic_env>().dis())          //环境物体攻击过后销毁
            {
                Destroy(action_thing[i], 0.5f);
                action_thing.Remove(action_thing[i]);
                i--;
            }
        }
        temp_num--;
        // With flag true, the objects are reset through init() for the next round and the player's
        // turn begins. With flag false, the enemies act next.
        if (temp_num == 0)
        {
            action_thing_is_action = false;

            //告诉环境物体进入活跃状态
            if (flag == true)
            {
                action_thing_init();
                playerturn = true;
                playerturn_flag = true;
            }
            else
            {
                enemy_turn = true;
            }
        }
    }

    //环境物体的行动进入准备时期
    private void action_thing_init()
    {
        for (int i = 0; i < action_thing.Count; i++)
        {
            action_thing[i].GetComponent<Dynamic_env>().init();
        }
    }

    //敌人统一行动函数
    IEnumerator enemy_action()
    {
        // Dead enemies are handled first. Stepping i back after checkDie keeps the next enemy from
        // being skipped when checkDie takes the dead one out of Enemy_list.
        int i;
        //检查有没有敌人死亡
        for (i = 0; i < Enemy_list.Count; i++)
        {
            if (Enemy_list[i].is_die)
            {
                Enemy_list[i].checkDie();
                i--;
            }
        }

        //敌人行动第一阶段
        for (i = 0; i < Enemy_list.Count; i++)
        {
            // Every enemy runs action1 before any enemy chooses a move in the second phase.
            Enemy_list[i].action1();
        }
        //敌人行动第二阶段
        for (i = 0; i < Enemy_list.Count; i++)
        {
            // An alarmed enemy that is already attacking keeps its place. Otherwise the path data
            // is reset, built toward danger_map_id and read from the enemy's own map_id before
            // action3 runs. go_start enemies do the same toward start_map_id, and the rest use
            // action2.
            if (Enemy_list[i].danger)
            {
                if (Enemy_list[i].is_attack)
                {
                    continue;
                }
                // The path data is rebuilt for each enemy because each one has its own target
                // cell.
                map.map_instance.init_map_path_finding();
                map.map_instance.creat_map_path_finding(Enemy_list[i].danger_map_id);
                map.map_instance.select_path(Enemy_list[i].map_id);
                Enemy_list[i].action3();
            }
            else if (Enemy_list[i].go_start)
            {
                map.map_instance.init_map_path_finding();
                map.map_instance.creat_map_path_finding(Enemy_list[i].start_map_id);
                map.map_instance.select_path(Enemy_list[i].map_id);
                Enemy_list[i].action3();
            }
            else
            {
                Enemy_list[i].action2();
            }
        }

        for (i = 0; i < Enemy_list.Count; i++)   //敌人可以统一攻击，避免视野更改
        {
            Enemy_list[i].enemy_attake_player();
            Enemy_list[i].moving();
        }

        //等待所有动态物体运动完毕
        for (i = 0; i < Enemy_list.Count; i++)
        {
            // Waiting enemy by enemy still ends when the slowest one finishes, because all of them
            // started moving in the loop above.
            while (Enemy_list[i].is_action)
            {
                yield return null;
            }
        }

        //Eye初始化
        if (is_player_be_find)
        {
            // Only one alert goes out per enemy phase, with found ahead of warn and warn ahead of
            // normal; a lower flag that is still set waits for a later phase. Enemies with
            // time_stun above 0 skip the danger notice.
            for (i = 0; i < Enemy_list.Count; i++)    //通知敌人视野为警戒
            {
                if (Enemy_list[i].time_stun > 0)
                    continue;
                Enemy_list[i].receive_danger(plater_position, player_id);
            }
            is_player_be_find = false;
        }
        else if (is_warn)
        {
            for (i = 0; i < Enemy_list.Count; i++)      //通知敌人视野为警觉
            {
                Enemy_list[i].receive_warn();
            }
            is_warn = false;
        }
        else if (tell_normal)               //视野解除，转为正常
        {
            for (i = 0; i < Enemy_list.Count; i++)
            {
                Enemy_list[i].receive_normal();
            }
            tell_normal = false;
        }
        for (i = 0; i < Enemy_list.Count; i++)      //敌人完成攻击任务
        {
            // Attacks in this phase may have killed enemies, so the death check runs again before
            // action4.
            if (Enemy_list[i].is_die)
            {
                Enemy_list[i].checkDie();
                i--;
            }
            else
                Enemy_list[i].action4();
        }
        enemy_is_action = false;
        //转换成物体行动
        action_thing_turn = true;

        playerMove.instan.turn_timer();

        //敌人行动完毕后，开启角色触发器
        playerMove.instan.polycoll.isTrigger = true;
        // flag true makes the environment pass that follows hand the turn back to the player.
        flag = true;
    }

    //敌人遗忘玩家
    public void enemy_forget()
    {
        for (int i = 0; i < Enemy_list.Count; i++)
        {
            // Each enemy receives stun(3) and is set back to the normal alert state.
            Enemy_list[i].stun(3);
            Enemy_list[i].receive_normal();
        }
    }

    //游戏终止
    public void game_exit()
    {
        Application.Quit();
    }

    //游戏暂停时保存数据
    private void save_game()
    {
        // cotinue_Game reads these keys back; UI and player data go through their own save calls.
        UiManager.UiManager_instance.show_game_note_add("数据保存！");
        PlayerPrefs.SetInt("lever_save", lever_num);                //关卡数
        PlayerPrefs.SetInt("enemy_skill_num_save", enemy_skill_num);
        PlayerPrefs.SetInt("is_black_save", is_black);
        //UI存档
        UiManager.UiManager_instance.UI_data_save();
        //角色存档
        playerMove.instan.player_data_save();
    }

    //游戏读取时加载数据
    private void load_game()
    {
        UiManager.UiManager_instance.show_game_note("游戏读取！");
        //UI读档 
        UiManager.UiManager_instance.UI_data_load();
        //角色读档 
        playerMove.instan.player_data_load();
    }

    //保存难度
    public void save_difficult()
    {
        PlayerPrefs.SetInt("difficult_save", difficult);
    }

    //跳过回合
    public void skip()
    {
        // Works only on the player's own turn, while the game is not paused and the player is not
        // mid-action. Setting flag false sends the environment pass that follows on to the
        // enemies.
        if (playerturn && !enemy_turn && !pause && !playerMove.instan.is_action)//游戏进行时才能跳过回合
        {

            SKILL_manager.skill_instance.is_sel();
            UiManager.UiManager_instance.show_game_note("跳过本回合！");
            //角色动作结束
            playerturn = false;
            //转为动态物体动作
            action_thing_turn = true;
            flag = false;
            playerMove.instan.turn_timer2();
        }
    }

    //角色技能初始化
    void player_skill_init()
    {
        UiManager.UiManager_instance.OF_skill_spacing(0, 0);
        UiManager.UiManager_instance.OF_skill_spacing(2, 1);
        UiManager.UiManager_instance.OF_skill_spacing(3, 2);
    }

    //进入下一关时的技能奖励
    void next_reward()
    {
        // When called from Update, lever_num has already been advanced. At stage boundaries (4, 8
        // and 12 when mini_max_lever is 4), two ids are drawn from two halves of skill_id_list;
        // other floors use fixed ranges.
        int temp = 3;
        if (lever_num == mini_max_lever)
        {
            // The first draw takes an index from the first half of the list without its last 3
            // entries, the second from the other half: with 9 entries, 0..2 and 3..5.
            int num = UnityEngine.Random.Range(0, (skill_id_list.Length - 3) / 2);
            temp = skill_id_list[num];
            UiManager.UiManager_instance.reward_spacing(temp, 0);
            num = UnityEngine.Random.Range((skill_id_list.Length - 3) / 2, skill_id_list.Length - 3);
            temp = skill_id_list[num];
            UiManager.UiManager_instance.reward_spacing(temp, 1);
            UiManager.UiManager_instance.next_show(lever_num);
            return;
        }
        else if (lever_num == mini_max_lever * 2)
        {
            // Here the two halves cover the whole list: with 9 entries, indexes 0..3 and 4..8.
            int num = UnityEngine.Random.Range(0, skill_id_list.Length / 2);
            temp = skill_id_list[num];
            UiManager.UiManager_instance.reward_spacing(temp, 0);
            num = UnityEngine.Random.Range(skill_id_list.Length / 2, skill_id_list.Length);
            temp = skill_id_list[num];
            UiManager.UiManager_instance.reward_spacing(temp, 1);
            UiManager.UiManager_instance.next_show(lever_num);
            return;
        }
        else if (lever_num == mini_max_lever * 3)
        {
            int num = UnityEngine.Random.Range(0, skill_id_list.Length / 2);
            temp = skill_id_list[num];
            UiManager.UiManager_instance.reward_spacing(temp, 0);
            num = UnityEngine.Random.Range(skill_id_list.Length / 2, skill_id_list.Length);
            temp = skill_id_list[num];
            UiManager.UiManager_instance.reward_spacing(temp, 1);
            UiManager.UiManager_instance.next_show(lever_num);
            return;
        }
        else
        {
            // Range(3, 10) gives 3 to 9, with 8 turned into 16 and 9 into 19, so the first offer
            // is 3 to 7, 16 or 19.
            temp = UnityEngine.Random.Range(3, 10);
            if (temp == 8)
            {
                temp = 16;
            }
            else if (temp == 9)
            {
                temp = 19;
            }
            UiManager.UiManager_instance.reward_spacing(temp, 0);
            // Range(8, 15) gives 8 to 14, with 14 turned into 17, so the second offer is 8 to 13
            // or 17.
            temp = UnityEngine.Random.Range(8, 15);
            if (temp == 14)
            {
                temp = 17;
            }
            UiManager.UiManager_instance.reward_spacing(temp, 1);
            UiManager.UiManager_instance.next_show(lever_num);
        }

    }

    //角色进阶前特殊技能
    private void player_OF_skill_init()
    {
        UiManager.UiManager_instance.OF_skill_spacing(1, 0);
        UiManager.UiManager_instance.OF_skill_spacing(2, 1);
        UiManager.UiManager_instance.OF_skill_spacing(0, 2);
    }

    private IEnumerator game_delay()//延迟
    {
        yield return new WaitForSeconds(0.2f);
        game_action = true;
    }

    public void game_pase_fun()
    {
        pause = true;
        UiManager.UiManager_instance.Game_pase(true);
    }

    public void game_pause_dis_fun()
    {
        UiManager.UiManager_instance.Game_pase(false);
        pause = false;
    }

    /// <summary>
    /// Tears down the current floor, its enemies and its environment list before showing the home
    /// UI.
    /// </summary>
    public void Home()
    {
        Map.clear_map();
        Enemy_list.Clear();
        manager_clear();

        UiManager.UiManager_instance.UI_Home_init();
    }

    //游戏教程初始化
    public void teach_init()
    {
        // is_teach sends Update to teach_update. teach_fun[4] keeps playerturn forced true there,
        // and teach_step 0 makes the first call show the opening note.
        is_teach = true;
        teach_manager.t_instance.teach_step = 0;
        teach_manager.t_instance.teach_fun_init();
        teach_manager.t_instance.manager_init();
        teach_manager.t_instance.teach_fun[4] = true;
        manager_init();

        //技能初始化
        SKILL_manager.skill_instance.SKILL_init();

        UiManager.UiManager_instance.UI_game_begin_init();

        //地牢初始化
        Map.teach_creatdun(teach_manager.t_instance.ws);

        teach_manager.t_instance.teach_mark_init(23);


        teach_manager.t_instance.skip_obj_is_show(false);

        //行动准备
        enemy_turn = false;
        action_thing_turn = false;
        action_thing_is_action = false;

        //角色初始化
        player_id = Map.get_a_position_for_player();
        // This setup places no enemies, monitors or resources; the tutorial adds its own through
        // teach_manager's teach_enemy_init calls.
        playerMove.instan.player_init(player_id);
        playerMove.instan.is_action = false;

        UiManager.UiManager_instance.OF_skill_clear_all();      //干掉所有按钮

        suc_flag = false;
        playerturn = true;
        pause = false;
    }

    //游戏教程结束
    public void teach_over()
    {
        teach_manager.t_instance.del_manager();
        Map.clear_map();
        manager_clear();
        teach_manager.t_instance.skip_obj_is_show(true);
        Home();
    }

    private void teach_update()
    {
        // Even steps set up a lesson, show its note and move on to the next odd step. Odd steps
        // wait until the step is raised again, by a click below when teach_fun[1] is set, or
        // elsewhere when teach_fun[0] is set.
        if (teach_manager.t_instance.teach_step == 0)
        {
            UiManager.UiManager_instance.show_game_note("在角色附近点击！点击相应的方向即移动方向！试着走到红色光标处");
            //开启角色回合动作
            teach_manager.t_instance.teach_fun[0] = true;
            teach_manager.t_instance.teach_step = 1;
        }
        else if (teach_manager.t_instance.teach_step == 2)
        {
            teach_manager.t_instance.teach_enemy_init(31, 2);
            teach_manager.t_instance.teach_mark_show(31);
            UiManager.UiManager_instance.show_game_note("移动到敌人附近！点击敌人位置击晕它！");
            //开启角色回合动作
            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 3;
        }
        else if (teach_manager.t_instance.teach_step == 4)
        {
            UiManager.UiManager_instance.OF_skill_spacing(2, 1);
            UiManager.UiManager_instance.show_game_note("现在技能栏出现一个手图标，点击技能,出现的绿色图标，表示可作用的目标，在相应目标方向点击释放技能");
            //开启角色回合动作
            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 5;

        }
        else if (teach_manager.t_instance.teach_step == 6)
        {
            UiManager.UiManager_instance.show_game_note("往右上走到红色光标处！");
            teach_manager.t_instance.teach_mark_show(28);
            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 7;
        }
        else if (teach_manager.t_instance.teach_step == 8)
        {
            UiManager.UiManager_instance.show_game_note("现在需要到达水的另一边！但是没有路！点击继续！");
            teach_manager.t_instance.teach_mark_show(46);
            teach_manager.t_instance.teach_fun[1] = true;

            teach_manager.t_instance.teach_step = 9;
        }
        else if (teach_manager.t_instance.teach_step == 10)
        {
            UiManager.UiManager_instance.OF_skill_spacing(1, 2);
            UiManager.UiManager_instance.show_game_note("现在技能栏出现一个空间门图标，使用它可以传送一段距离！你可以在此处使用它传送到红色标记处！");
            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 11;
        }
        else if (teach_manager.t_instance.teach_step == 12)
        {
            UiManager.UiManager_instance.show_game_note("右方出现了一个敌人，现在他的视野光标是蓝色，表示玩家当前状态表示安全，敌人并不知道你的存在！点击继续");
            teach_manager.t_instance.teach_enemy_init(45, 1);
            teach_manager.t_instance.teach_fun[1] = true;

            teach_manager.t_instance.teach_step = 13;
        }
        else if (teach_manager.t_instance.teach_step == 14)
        {
            UiManager.UiManager_instance.show_game_note("当敌人发现尸体或者其他事件发生(具体玩家可以自行摸索)！敌人会进入警觉状态！这时视野光标变成黄色，点击继续");

            teach_manager.t_instance.teach_enemy_die_init(54);
            teach_manager.t_instance.teacher_enemy.GetComponent<enemy_teach>().t_eye();
            teach_manager.t_instance.teach_fun[1] = true;

            teach_manager.t_instance.teach_step = 15;
        }
        else if (teach_manager.t_instance.teach_step == 16)
        {
            teach_manager.t_instance.teacher_enemy.GetComponent<enemy_teach>().t_face_eye();
            UiManager.UiManager_instance.show_game_note("进入警觉状态后，有些敌人可能会增强视野，当敌人转向后会更大概率发现你，点击继续");

            teach_manager.t_instance.teach_fun[1] = true;

            teach_manager.t_instance.teach_step = 17;
        }
        else if (teach_manager.t_instance.teach_step == 18)
        {
            teach_manager.t_instance.teacher_enemy.GetComponent<enemy_teach>().t_eye();
            UiManager.UiManager_instance.show_game_note("敌人发现了你，点击继续");
            teach_manager.t_instance.teach_fun[1] = true;

            teach_manager.t_instance.teach_step = 19;
        }
        else if (teach_manager.t_instance.teach_step == 20)
        {
            UiManager.UiManager_instance.OF_skill_spacing(0, 0);
            teach_manager.t_instance.teach_mark_show(54);
            UiManager.UiManager_instance.show_game_note("现在技能栏出现一个法杖图标，使用它杀死敌人！注意左下角的能量图标，使用技能会较少能量。杀死敌人后进入红色标记！");
            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 21;
        }
        else if (teach_manager.t_instance.teach_step == 22)
        {
            UiManager.UiManager_instance.show_game_note("也可以点击道具后点击拾取按钮丢弃道具!现在可以拾取道具！拾取的道具会放入背包，背包在左下角。之后进入红色光标继续！");
            teach_manager.t_instance.teach_mark_show(46);
            playerMove.instan.check_thing();

            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 23;
        }
        else if (teach_manager.t_instance.teach_step == 24)
        {
            UiManager.UiManager_instance.OF_skill_spacing(1, 2);
            UiManager.UiManager_instance.show_game_note("现在技能栏空间门图标再次出现，使用传送到红色标记！你也可以在此之前将尸体推入水中！");
            teach_manager.t_instance.teach_mark_show(28);
            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 25;
        }
        else if (teach_manager.t_instance.teach_step == 26)
        {
            UiManager.UiManager_instance.show_game_note("教程结束，点击开始右边按钮可再次进入教程，到达奇域之门退出教程，也可以直接退出教程!技能栏下有一个漏斗图标，使用它可以跳过本回合！");

            teach_manager.t_instance.skip_obj_is_show(true);
            teach_manager.t_instance.t_is_over = true;
            teach_manager.t_instance.teach_fun[0] = true;

            teach_manager.t_instance.teach_step = 27;

        }

        // teach_fun[0] lets the player act by calling player_turn_active every frame; teach_fun[5]
        // also rechecks the items under the player.
        if (teach_manager.t_instance.teach_fun[0])//角色start动作监测
        {
            playerMove.instan.player_turn_active();
            if (teach_manager.t_instance.teach_fun[5])
            {
                playerMove.instan.check_thing();
            }
        }
        else if (teach_manager.t_instance.teach_fun[1])     //角色是否非情愿点击按钮继续
        {
            // Only clicks between 20% and 88% of the screen height count, measured up from the
            // bottom. On a 1080-pixel-high screen, that is y between 216 and 950.4.
            if (Input.GetMouseButtonDown(0))            //注意 Input.GetTouch(0).position 只在手机屏幕展示时有效；电脑没有效果
            {
                if (Input.mousePosition.y > Screen.height * 0.2)
                {
                    if (Input.mousePosition.y < Screen.height * 0.88)
                    {
                        teach_manager.t_instance.teach_step++;
                        teach_manager.t_instance.teach_fun[1] = false;
                    }
                }
            }
        }
        else if (teach_manager.t_instance.teach_fun[2])  //角色是否跳过回合
        {
            // If the player's turn ends while teach_fun[2] is set, the turn is given back and
            // teach_fun[3] queues the skipped-turn note, which then waits for a click and sets
            // teach_fun[4].
            if (!playerturn)
            {
                playerturn = true;
                teach_manager.t_instance.teach_fun[3] = true;
                teach_manager.t_instance.teach_fun[2] = false;
            }
        }
        else if (teach_manager.t_instance.teach_fun[3])
        {
            UiManager.UiManager_instance.show_game_note("你已经跳过一个回合！点击继续!");
            teach_manager.t_instance.teach_fun[3] = false;
            teach_manager.t_instance.teach_fun[1] = true;
            teach_manager.t_instance.teach_fun[4] = true;
        }
        // teach_fun[4] gives the turn straight back to the player on every frame.
        if (teach_manager.t_instance.teach_fun[4])
        {
            if (!playerturn)
            {
                playerturn = true;
            }
        }
    }

    /// <summary>
    /// Clears the tutorial floor and restarts the tutorial from step 0.
    /// </summary>
    public void re_teach()
    {
        teach_manager.t_instance.del_manager();
        Map.clear_map();
        manager_clear();
        UiManager.UiManager_instance.UI_game_begin_init();
        teach_init();
    }

    //罪恶值ui更新
    public void enemy_skill_num_ui_update()
    {
        UiManager.UiManager_instance.skill_enemy_add(enemy_skill_num);
    }

    //增加罪恶值
    public void enemy_skill_num_add()
    {
        enemy_skill_num++;
        enemy_skill_num_ui_update();
    }

    /// <summary>
    /// A num at or past the clip count stops playback and clears the clip.
    /// </summary>
    public void set_bgm(int num)
    {
        if (num < BGM_clip.Length)
        {
            BGM_audio.clip = BGM_clip[num];
            BGM_audio.Play();
        }
        else
        {
            BGM_audio.Stop();
            BGM_audio.clip = null;
        }
    }

    public void set_bgm_value(float value)
    {
        // Only values above 1 are clamped; smaller values pass through unchanged.
        if (value > 1.0f)
            value = 1.0f;
        BGM_audio.volume = value;
    }
}
