/*
 * Drives the player piece on a six-direction grid. A mouse click over the play area becomes a face
 * index. Outside skill mode, that face moves, attacks or pushes one cell. In skill mode, it picks
 * one of the highlighted targets and hands it to SKILL_manager. Every action that spends the turn
 * goes through end_of_round: it waits until is_action clears, checks for an exit under the player,
 * ticks ice and clears Lucky_value, then sets GameManage's playerturn to false. The class also
 * keeps map_id in step with map.map_instance. It tracks stealth, poison, invulnerability and ice
 * as turn counters mirrored in UiManager (state 0 poison, 1 invulnerable, 2 ice), browses the
 * items under the player, and saves a few values to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class playerMove : P_moveObj
{
    /// <summary>
    /// Singleton set by the first Awake; skills reach the player through it.
    /// </summary>
    public static playerMove instan = null;
    /// <summary>
    /// Hides a base member of the same name; used for exit tiles in move_action and check_by_turn.
    /// </summary>
    public new LayerMask Exit;
    private Vector3 point;
    public LayerMask blockinglayer_push1;
    public LayerMask blockinglayer_push2;
    public LayerMask blockinglayer_thing;
    public bool is_skill = false;
    public SpriteRenderer player_sprite;
    public Animator anim;
    /// <summary>
    /// Targets offered in skill mode: x and y are the world position, z is the face index (0 to 5)
    /// that produced it, which select matches against.
    /// </summary>
    public List<Vector3> select_list = new List<Vector3>();
    public AudioSource audio;
    public AudioClip audio_move;
    public AudioClip audio_attack;
    public AudioClip audio_die;
    public AudioClip audio_open_box;
    public AudioClip audio_be_attack;
    public AudioClip audio_door;
    public AudioClip audio_drink;
    public AudioClip audio_get;
    public AudioClip audio_ice;

    /// <summary>
    /// Energy, capped at 7 by add_power; power_img_update only displays values 0 to 7.
    /// </summary>
    public int power = 7;

    /// <summary>
    /// Turn counters for timed states; 0 means the state is off.
    /// </summary>
    public int stealth_turn = 0;
    public int poisoning_turn =  0;
    public int unrivalled_turn = 0;
    public int ice_turn = 0;
    public Sprite Sprite_ice;

    /// <summary>
    /// stealth_flag1 is set by the passive shadow skill and makes state_change treat the player as
    /// stealthed; stealth_flag2 makes that skill skip its check.
    /// </summary>
    public bool stealth_flag = false;
    public bool stealth_flag2 = false;
    public bool stealth_flag1 = false;

    public int text_i = 0;

    /// <summary>
    /// -1 means no item is under the player; otherwise it indexes thing_collect.
    /// </summary>
    private int thing_index = -1;
    private RaycastHit2D[] thing_collect;
    /// <summary>
    /// Once set by out_thing, thing_pre and thing_next stop browsing until check_thing clears it.
    /// </summary>
    private bool out_thing_flag = false;

    public GameObject times_obj;

    public LayerMask blockinglayer_eye;

    /// <summary>
    /// Set to 2 by the lucky passive and reset to 0 by turn_timer2 after each player move.
    /// </summary>
    public int Lucky_value;

    /// <summary>
    /// Set true by both init methods; the power passive uses it to refill power once per level.
    /// </summary>
    public bool is_lever_restart = true;

    /// <summary>
    /// Full reset for a fresh start on map cell id: restores power to 7 and clears every timed
    /// state. It leaves skill mode before deselecting the skill, and restores the collider and map
    /// stealth mark at the new cell. player_eye runs last so that eye objects around the new
    /// position are removed.
    /// </summary>
    public void player_init(int id)
    {
        gameObject.SetActive(true);
        is_skill = false;
        map_id = id;
        transform.position = map.map_instance.get_position_by_id(map_id);
        power = 7;
        power_img_update();
        stealth_turn = 0;
        dis_stealth_fun();
        dis_poisoning();
        unrivalled_turn = 0;
        UiManager.UiManager_instance.disShow_state(1);
        ice_turn = 0;
        anim.enabled = true;
        is_lever_restart = true;
        thing_index = -1;
        Destroy_eyeView();
        transform.GetComponent<SKILL_manager>().Deselect();
        is_jump = false;
        stealth_flag = false;
        stealth_flag1 = false;
        stealth_flag2 = false;
        anim.SetBool("trans", false); anim.SetBool("trans1", false);
        dis_ice();
        state_return();
        player_eye();
    }

    /// <summary>
    /// Level-to-level variant: unlike player_init, it keeps power, poisoning_turn and
    /// unrivalled_turn, and skips state_return.
    /// </summary>
    public void player_init_by_next(int id)
    {
        gameObject.SetActive(true);
        is_skill = false;
        map_id = id;
        transform.position = map.map_instance.get_position_by_id(map_id);
        stealth_turn = 0;

        stealth_flag = false;
        stealth_flag1 = false;
        is_lever_restart = true;
        stealth_flag2 = false;
        dis_stealth_fun();
        ice_turn = 0;
        anim.enabled = true;
        thing_index = -1;
        dis_stealth_fun();
        dis_ice();
        Destroy_eyeView();
        transform.GetComponent<SKILL_manager>().Deselect();
        is_jump = false;
        anim.SetBool("trans", false);
        anim.SetBool("trans1", false);
        player_eye();
    }
    //当脚本实例被载入时调用。
    void Awake()
    {

        // The base setup runs before the singleton check, so a duplicate still runs it before
        // being destroyed.
        base.Awake();
        if (instan == null)
        {
            instan = this;

        }
        else if (instan != this)
        {
            
            Destroy(gameObject);
        }
        
    }
    /// <summary>
    /// Components are fetched before base.Start runs.
    /// </summary>
    void Start()
    {
        audio = GetComponent<AudioSource>();
        player_sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        base.Start();
    }

    /// <summary>
    /// Handles at most one click per call. Input is ignored while an action is animating or while
    /// it is not the player's turn.
    /// </summary>
    public void player_turn_active()
    {
        if (is_action == true)
        {

            return;
        }
        if ((Input.GetMouseButtonDown(0)) && (GameManage.instance.playerturn == true))
        {
            Vector3 player_pos = Camera.main.WorldToScreenPoint(transform.position);
            // Clicks in the bottom 20% or the top 12% of the screen are ignored; for a 1000 px
            // tall screen, that means y ≤ 200 or y ≥ 880.
            if ((Input.mousePosition.y <= Screen.height * 0.2) || (Input.mousePosition.y >= Screen.height * 0.88))
            {
                return;
            }
            // MovePoint turns the click position, relative to the player's screen position, into a
            // face index.
            Face = MovePoint(Input.mousePosition, player_pos);
            if (is_skill == true)
            {
                // A click in a face with no target cancels skill mode instead of releasing the
                // skill.
                int n = select(Face);
                if (n == -1)
                {
                    Destroy_eyeView();
                    transform.GetComponent<SKILL_manager>().Deselect();
                }
                else
                {
                    Destroy_eyeView();
                    transform.GetComponent<SKILL_manager>().skill_enable(new Vector2(select_list[n].x, select_list[n].y), Face);

                }
            }
            else
            {

                Vector3 posPoint = facepoint(Face);

                move_action(posPoint.x, posPoint.y);
            }


        }
    }

    public void end_of_round()
    {
        StartCoroutine(wait_end_turn());
    }
    /// <summary>
    /// Waiting on is_action lets the move animation finish before the exit check, so the exit is
    /// tested at the final position.
    /// </summary>
    protected IEnumerator wait_end_turn()
    {
        while (is_action == true)
        {
            yield return null;
        }
        check_by_turn();
        turn_timer2();
        GameManage.instance.playerturn = false;

    }

    /// <summary>
    /// Clears the is_action flag that push_obj set, once the pushed object stops acting or is
    /// destroyed.
    /// </summary>
    protected IEnumerator wait_end_action(GameObject obj)
    {
        while ((obj != null) && (obj.GetComponent<movObj>().is_action == true))
        {
            yield return null;
        }
        is_action = false;
    }
    /// <summary>
    /// While frozen, the click is dropped and the turn is not spent.
    /// </summary>
    protected void move_action(float xdir, float ydir)
    {
        if(ice_turn>0)
        {
            return;
        }
        // The cast runs from the target cell to a point 0.1 off on each axis, so only what sits on
        // that cell is found. Example: a player at (0,0) with offset (1,0) casts from (1,0) to
        // (1.1,0.1).
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xdir, ydir);
        start = end + new Vector2(0.1f, 0.1f);
        RaycastHit2D hit = Physics2D.Linecast(end, start, blockinglayer | Exit);
        if ((hit.transform == null) || (hit.transform.tag == "exit"))
        {
            audio.clip = audio_move;
            audio.Play();
             int next_map_id = map.map_instance.get_map_id_by_face(map_id, Face);
            // The map decides whether the cell is free; occupancy and map_id are updated before
            // the move starts.
            if(map.map_instance.is_move(next_map_id, false))
            {
                map.map_instance.update_map_id_by_move(map_id, next_map_id);
                map_id = next_map_id;
                move(end);
                end_of_round();
            }
           else
            if ((hit.transform != null)&&(hit.transform.tag!= null)&&(hit.transform.tag == "exit"))
            {
                move(end);
                end_of_round();
            }
            return;
        }
        else
        {
            // An enemy, dead enemy or pushable object is handled by attemp_move. An Enemy flagged
            // danger or warn blocks the action without spending the turn. Hits with any other tag
            // do nothing.
            if ((hit.transform.tag == "Enemy") || (hit.transform.tag == "die_enemy") || (hit.transform.tag == "can_push_thing"))
            {
                if (hit.transform.tag == "Enemy")
                {
                    Enemy A_Enemy = hit.transform.GetComponent<Enemy>();
                    if ((A_Enemy.danger == true) || (A_Enemy.warn == true))
                    {
                        return;
                    }

                }
                audio.clip = audio_attack;
                audio.Play();
                attemp_move(end);
                end_of_round();
            }
        }


    }

    /// <summary>
    /// Keeps the map's occupancy and the player's own map_id in step.
    /// </summary>
    public void update_map_id(int new_map_id)
    {
        map.map_instance.update_map_id_by_move(map_id, new_map_id);
        map_id = new_map_id;

       
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.tag)
        {
            case "Enemy":
                // An enemy touched while the player is not jumping gets stun(5).
                if(is_jump==false)
                {
                    other.GetComponent<Enemy>().stun(5);
                }
                break;
        }
    }


    /// <summary>
    /// Example: from (2,2), with a face offset of (1,0) and len 3, this returns (5,2).
    /// </summary>
    public Vector2 get_pos_by_face_and_len(int face, int len)
    {
        Vector3 pos = facepoint(face);
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(pos.x, pos.y) * len;
        return end;
    }

    /// <summary>
    /// Returns the first hit anywhere along len steps in the given face. The cast starts 0.3 of a
    /// step out, so the player's own cell center is not the start point.
    /// </summary>
    public RaycastHit2D get_gameobject_by_line(int len, LayerMask blockinglayer_attack, int face)
    {
        Vector3 pos = facepoint(face);
        Vector3 pre_pos = facepoint(face) * 0.3f;
         Vector2 start = transform.position ;
        Vector2 end = start + new Vector2(pos.x, pos.y) * len;
        start += new Vector2(pre_pos.x, pre_pos.y);
        RaycastHit2D hit = Physics2D.Linecast(start, end, blockinglayer_attack);
        return hit;
    }

    /// <summary>
    /// Only probes the single cell exactly len steps away, with a short cast from that point to 0.3
    /// of a step beyond it.
    /// </summary>
    public RaycastHit2D get_gameobject_by_check_pos(int len, LayerMask blockinglayer_attack, int face)
    {
        Vector3 pos = facepoint(face);
        Vector3 pre_pos = facepoint(face) * 0.3f;
        Vector2 start = transform.position; ;
        Vector2 end = start + new Vector2(pos.x, pos.y) * len;
        start = end + new Vector2(pre_pos.x, pre_pos.y);
        RaycastHit2D hit = Physics2D.Linecast(end, start, blockinglayer_attack);
        return hit;
    }
    /// <summary>
    /// Acts as a toggle: if skill mode is on, it is cancelled and false is returned. select_face
    /// needs at least 6 entries, one per face, where (-1,-1,-1) means no target. Each real target
    /// gets a marker parented to the player. It returns true only if at least one target was found.
    /// </summary>
    public bool attack_range(Vector3[] select_face)
    {
        if (is_skill == true)
        {
            Destroy_eyeView();
            return false;
        }
        select_list.Clear();
        Vector3 emp_point = new Vector3(-1, -1, -1);
        for (int i = 0; i <= 5; i++)
        {
            Vector3 temp = select_face[i];
            if (temp != emp_point)
            {
                if (is_skill == false)
                {
                    is_skill = true;
                }
                GameObject item = Instantiate(Eye_obj, temp, Quaternion.identity);
                item.transform.parent = gameObject.transform;
                eyeView.Add(item);
                select_list.Add(new Vector3(temp.x, temp.y, i));
            }


        }
        return is_skill;
    }

    /// <summary>
    /// Leaves skill mode as well as removing the markers.
    /// </summary>
    public new void Destroy_eyeView()
    {
        is_skill = false;
        base.Destroy_eyeView();
    }

    /// <summary>
    /// Returns the first target whose stored face equals face, or -1.
    /// </summary>
    int select(int face)
    {
        for (int i = 0; i < select_list.Count; i++)
        {
            if (face == select_list[i].z)
            {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// The second layer is checked only when the first finds nothing.
    /// </summary>
    RaycastHit2D get_push_obj(Vector2 start, Vector2 end)
    {
        RaycastHit2D hit =
            Physics2D.Linecast(start, end, blockinglayer_push1);
        if (hit.transform == null)
        {
            hit =
                        Physics2D.Linecast(start, end, blockinglayer_push2);
        }
        return hit;
    }

    /// <summary>
    /// Tests the cell beyond obj in the given face. If it is free, obj is pushed, and the player
    /// steps to obj's position read right after push_move, shifting map_id one cell along the face.
    /// is_action stays set until wait_end_action sees obj finish. If the cell is blocked, is_action
    /// is cleared at once and false is returned.
    /// </summary>
    public override bool push_obj(GameObject obj, int face)
    {

        is_action = true;
        Vector2 Start = obj.gameObject.transform.position;
        Vector3 pos = facepoint(face);
        Vector2 end = Start + new Vector2(pos.x, pos.y);
        Start = end + new Vector2(0.1f, 0.1f);
        RaycastHit2D _hit = get_push_obj(end, Start);
        if (_hit.transform == null)
        {
            Vector3 next_pos = obj.gameObject.transform.position + pos;
            obj.GetComponent<movObj>().push_move(face, next_pos, 1);//移动物块
            pos = obj.gameObject.transform.position;
            StartCoroutine(wait_end_action(obj));
            if (pos != transform.position)//玩家替代之前的位置
            {

                int next = map.map_instance.get_map_id_by_face(map_id, face);
                map.map_instance.update_map_id_by_move(map_id, next);
                map_id = next;
                move(pos);
                check_thing();
            }
            return true;
        }
        else
        {
            is_action = false;
            return false;
        }

    }

    public void power_img_update()
    {
        if (power >= 0 && power < 8)
        {
            UiManager.UiManager_instance.set_Bullet_num_image(power);
        }
    }

    /// <summary>
    /// Zeroes lever_save, plays the death sound and stops the game through GameManage.
    /// </summary>
    public void checkDie()//如何玩家死亡
    {
        del_save();
        audio.clip = audio_die;
        audio.Play();
        GameManage.instance.Stop = true;
    }

    /// <summary>
    /// Shows stealth by making the sprite half transparent.
    /// </summary>
    public void stealth_fun()
    {
        Color alpha = player_sprite.color;
        alpha.a = 0.5f;
        player_sprite.color = alpha;
    }

    public void dis_stealth_fun()
    {
        Dis_show_times();
        Color alpha = player_sprite.color;
        alpha.a = 1f;
        player_sprite.color = alpha;
    }
    /// <summary>
    /// turn_num is also used to index UiManager's UI_num sprites, so it must lie within that array.
    /// </summary>
    public void stealth(int turn_num)//隐身技能
    {
        stealth_fun();
        stealth_turn = turn_num;
        show_times(stealth_turn);
    }

    /// <summary>
    /// While timed or passive stealth is on, the collider is disabled and the current cell is
    /// marked stealthed in the map.
    /// </summary>
    public void state_change()
    {
        if ((stealth_turn > 0)||(stealth_flag1==true))
        {
            polycoll.enabled = false;
            map.map_instance.set_stealth(map_id);
        }
    }
    public void state_change_before_enemy_action()
    {
        if (stealth_flag1 == true)
        {
            map.map_instance.set_stealth(map_id);
            polycoll.enabled = false;
        }
    }
    /// <summary>
    /// Re-enables only the collider; the map's stealth mark stays until state_return.
    /// </summary>
    public void state_change_after_enemy_action()
    {
        if (stealth_flag1 == true)
        {
     
            polycoll.enabled = true;
        }
    }
    public void state_return()
    {
        polycoll.enabled = true;
        map.map_instance.dis_stealth(map_id);
    }

    public void state_ice_return()
    {
        anim.SetBool("ice", false);
    }

    /// <summary>
    /// Poison costs 1 power per tick. At 0 power, checkDie is called instead and the poison counter
    /// does not drop. Example: with power 2 and poison 3, two ticks leave power 0 and poison 1, and
    /// the third tick calls checkDie.
    /// </summary>
    public void turn_timer()
    {

        if (stealth_turn > 0)
        {
            stealth_turn--;
            show_times(stealth_turn);
            if (stealth_turn == 0)
            {

                dis_stealth_fun();
                state_return();
            }
        }
        if (poisoning_turn > 0)
        {
            if (power > 0)
            {
                power--;
                audio.clip = audio_be_attack;
                audio.Play();
                UiManager.UiManager_instance.show_game_note("因中毒失去能量！");
                power_img_update();
                poisoning_turn--;
                UiManager.UiManager_instance.state_turn_update(0, poisoning_turn);
                if (poisoning_turn <= 0)
                {
                    UiManager.UiManager_instance.disShow_state(0);
                }

            }
            else
            {
                checkDie();
            }
        }
        if (unrivalled_turn > 0)
        {
            unrivalled_turn--;
            UiManager.UiManager_instance.state_turn_update(1, unrivalled_turn);
            if (unrivalled_turn <= 0)
            {
                UiManager.UiManager_instance.disShow_state(1);
            }
        }



    }

    /// <summary>
    /// Restores opacity only if no timed stealth is running.
    /// </summary>
    public void brush_dis_stealth_fun()
    {
        if (stealth_turn <= 0)
        {
            dis_stealth_fun();
        }
    }

    /// <summary>
    /// Runs after every player move through wait_end_turn, so the lucky passive has to set
    /// Lucky_value again each turn.
    /// </summary>
    public void turn_timer2()
    {
        playerMove.instan.Lucky_value = 0;
        if (ice_turn > 0)
        {
            ice_turn--;
            UiManager.UiManager_instance.state_turn_update(2, ice_turn);
            if (ice_turn <= 0)
            {
                state_ice_return();
                UiManager.UiManager_instance.disShow_state(2);
            }
        }

    }
    /// <summary>
    /// LinecastAll over a tiny segment at the player's position collects every item on the cell.
    /// The first item is shown; if there is none, an empty hit is shown instead. Browsing restarts
    /// from index 0.
    /// </summary>
    public void check_thing()
    {
        thing_index = -1;
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(0.1f, 0.1f);
        RaycastHit2D[] hit =Physics2D.LinecastAll(start, end, blockinglayer_thing);
        thing_collect = hit;
        out_thing_flag = false;
        if (thing_collect.Length > 0)
        {
            thing_index = 0;
            UiManager.UiManager_instance.show_thing(hit[0]);
        }
        else
        {
            UiManager.UiManager_instance.show_thing(new RaycastHit2D());
        }
    }

    public void out_thing()
    {
        out_thing_flag = true;
    }
    public bool is_out_thing()
    {
        return out_thing_flag;
    }
    /// <summary>
    /// Steps back through the collected items and stops at the first one; there is no wrap-around.
    /// </summary>
    public void thing_pre()
    {
        if(out_thing_flag==true)
        {
            return;
        }
        if(thing_index>0)
        {
            thing_index--;
            UiManager.UiManager_instance.show_thing(thing_collect[thing_index]);
        }
    }
    /// <summary>
    /// Steps forward and stops at the last item.
    /// </summary>
    public void thing_next()
    {
        if (out_thing_flag == true)
        {
            return;
        }
        if(thing_index<0)
        {
            return;
        }
        if (thing_index< (thing_collect.Length-1))
        {
            thing_index++;
            UiManager.UiManager_instance.show_thing(thing_collect[thing_index]);
        }
    }    
    /// <summary>
    /// When an exit lies under the player, it plays the door sound and sets GameManage's pause and
    /// is_next and ends the player turn.
    /// </summary>
    public void check_by_turn()
    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(0.1f, 0.1f);
        RaycastHit2D hit = Physics2D.Linecast(start, end, Exit);
        if (hit.transform !=null)
        {
             door();
             GameManage.instance.pause = true;
            GameManage.instance.is_next = true;
            GameManage.instance.playerturn = false;
        }


    }
    /// <summary>
    /// While ice_turn is above 0, move_action refuses moves; turn_timer2 counts it down.
    /// </summary>
    public void ice(int turn)
    {
        audio.clip = audio_ice;
        audio.Play();
        anim.SetBool("ice", true);
        UiManager.UiManager_instance.show_game_note("冰冻！");
        ice_turn = turn;
        UiManager.UiManager_instance.show_state(2, ice_turn);
    }
    public void dis_ice()
    {
        ice_turn = 0;
        state_ice_return();
        UiManager.UiManager_instance.disShow_state(2);
    }
    public void poisoning(int turn)//被下毒
    {
        audio.clip = audio_be_attack;
        audio.Play();
        UiManager.UiManager_instance.show_game_note_if_add("陷阱！","中毒！");
        poisoning_turn = turn;
        UiManager.UiManager_instance.show_state(0, turn);
    }
    public void dis_poisoning()//被下毒
    {
        poisoning_turn = 0;
        UiManager.UiManager_instance.disShow_state(0);

    }
    public void unrivalled(int turn)//副本无敌状态
    {

        unrivalled_turn = turn;
        UiManager.UiManager_instance.show_state(1, turn);
    }

    /// <summary>
    /// Ice is not saved.
    /// </summary>
    public void player_data_save()//玩家数据存储
    {
        PlayerPrefs.SetInt("power_save", power);
        PlayerPrefs.SetInt("poisoning_turn_save", poisoning_turn);
        PlayerPrefs.SetInt("unrivalled_turn_save", unrivalled_turn);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so without a save, power loads as 0.
    /// </summary>
    public void player_data_load()
    {
        power = PlayerPrefs.GetInt("power_save");
        poisoning_turn = PlayerPrefs.GetInt("poisoning_turn_save");
        unrivalled_turn = PlayerPrefs.GetInt("unrivalled_turn_save");
        power_img_update();
        UiManager.UiManager_instance.show_state(0, poisoning_turn);
        UiManager.UiManager_instance.show_state(1, unrivalled_turn);
        UiManager.UiManager_instance.show_state(2, ice_turn);
    }

    public void del_save()
    {
        PlayerPrefs.SetInt("lever_save",0);
    }

    public void open_box()
    {
        audio.clip = audio_open_box;
        audio.Play();
    }

    public void door()
    {
        audio.clip = audio_door;
        audio.Play();
    }

    public void drink()
    {
        audio.clip = audio_drink;
        audio.Play();
    }
    public void get_thing()
    {
        audio.clip = audio_get;
        audio.Play();
    }

    public void save_memory(int memory_id)
    {

        PlayerPrefs.SetInt("memory_save", memory_id);
    }

    public int load_memory()
    {
        // Returns 0 if no memory id was ever saved.
        return PlayerPrefs.GetInt("memory_save");
    }

    /// <summary>
    /// Replaces any previous counter sprite with one showing UI_num[num], just below and to the
    /// right of the player.
    /// </summary>
    void show_times(int num)
    {
        Dis_show_times();
        times_obj = Instantiate(UiManager.UiManager_instance.show_timws_obj, transform.position + new Vector3(0.1f, -0.1f, 0f), Quaternion.identity);
        times_obj.GetComponent<SpriteRenderer>().sprite = UiManager.UiManager_instance.UI_num[num];
        times_obj.transform.parent = transform;
    }
    void Dis_show_times()
    {
        if (times_obj != null)
        {
            Destroy(times_obj.gameObject);
        }
        
    }

    public void trans(Vector2 position)
    {
        StartCoroutine(trans_fun(position));
    }


    /// <summary>
    /// Teleport in two 0.8 s animation phases. is_action stays true throughout, so clicks are
    /// ignored, and afterwards the items at the new spot are checked and the turn ends.
    /// </summary>
    IEnumerator trans_fun(Vector2 position)
    {
        is_action = true;
        anim.SetBool("trans", true);
        yield return new WaitForSeconds(0.8f);
        anim.SetBool("trans", false);
        transform.position = position;
        instan.anim.SetBool("trans1", true);
        yield return new WaitForSeconds(0.8f);
        check_thing();
        is_action = false;
        end_of_round();
    }

    public void add_power(int power_num)
    {
        // Only the upper bound is clamped; a negative power_num can take power below 0.
        power += power_num;
        if (power > 7)
        {
            power = 7;
        }
        power_img_update();
    }
    //发现
    public void stealth_find()
    {
        stealth_turn = 0;
        dis_stealth_fun();
        state_return();
    }


    /// <summary>
    /// Removes eye-layer objects on the player's cell and on all six neighbors. Each cell is probed
    /// by a short cast from 0.3,0.3 off back to the cell center, so at most one object per cell is
    /// removed.
    /// </summary>
    public override void player_eye()
    {
        player_pos_eye();
        for (int i = 0; i < 6; i++)
        {
            Vector3 target_point = transform.position + facepoint(i);
            Vector3 player_point = target_point + new Vector3(0.3f, 0.3f, 0f);
            RaycastHit2D hit = Physics2D.Linecast(player_point, target_point, blockinglayer_eye);
            if(hit.transform!=null)
            {
                Destroy(hit.transform.gameObject);
            }

        }
    }
    void player_pos_eye()
    {
        Vector3 target_point = transform.position;
        Vector3 player_point = target_point + new Vector3(0.3f, 0.3f, 0f);
        RaycastHit2D hit = Physics2D.Linecast(player_point, target_point, blockinglayer_eye);
        if (hit.transform != null)
        {
            Destroy(hit.transform.gameObject);
        }
    }

    /// <summary>
    /// Public access to facepoint for other scripts.
    /// </summary>
    public Vector3 facepoint_fun(int face)
    {
        return facepoint(face);
    }

    public override void die()
    {
        // Death is ignored while the invulnerable counter is positive.
        if(unrivalled_turn<=0)
        {
            checkDie();
        }
    }
}
