/*
 * Drives the game's UI as a scene singleton: it switches panels for the home screen, pause, level
 * transitions, skill replacement, options and log, and shows game state as sprites and text. Skill
 * slots are parallel arrays of Image and id, with -1 marking an empty slot; the eight box slots,
 * three equip slots and two reward slots all follow this pattern. Equip and reward slots take
 * their sprites and descriptions from SKILL_manager's skill_list. Settings and slot contents are
 * stored in PlayerPrefs by UI_data_save and read back by UI_data_load. Awake resolves the bullet
 * image and box object by tag, and Init needs both of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UiManager : MonoBehaviour
{

    /// <summary>
    /// Indexed directly by bullet count; set_Bullet_num_image accepts 0 to 7, so this needs at
    /// least eight sprites.
    /// </summary>
    public Sprite[] Bullet_num_image;
    private Image Bullet_num_UI;

    /// <summary>
    /// Found once in Get_UI and kept. Box_open_or_close then hides and shows it through this
    /// reference.
    /// </summary>
    private GameObject box_UI;
    public Sprite box_space_sprite_deult;
    /// <summary>
    /// Flipped after every toggle. Init sets it to true before toggling, so the box always ends up
    /// closed.
    /// </summary>
    public bool Box_is_open=false;
    public  int box_space_use=0;
    /// <summary>
    /// Parallel to space_skill_num: index i holds the sprite, and the other array holds the skill
    /// id, with -1 for an empty slot.
    /// </summary>
    public Image[] skill_space = new Image[8];
    public int[] space_skill_num = new int[8];

    public GameObject overgame_text;
    public GameObject rebegin;
    public GameObject begin;
    public GameObject UI_continue;
    public GameObject begin_img1;
    public GameObject next_img;
    public GameObject suc_img;
    public GameObject UI_note;
    public Text UI_game_note;
    public GameObject UI_Pause_show;
    public GameObject UI_Pause_t_show;

    public GameObject UI_story;

    public Text UI_next_node_obj;

    public Sprite select_mark;
    public GameObject UI_skill_select_space;
    public Text UI_select_note;
    /// <summary>
    /// Skill id waiting to be placed by the replacement dialog; skill_select_dis resets it to -1.
    /// </summary>
    public int be_select_akill_id = -1;
    /// <summary>
    /// Equip slot currently marked in the dialog. UI_selcct_space does nothing when this same slot
    /// is chosen again.
    /// </summary>
    public int be_selcct_space_id = -1;
    public Image[] UI_skill_select_space_img = new Image[3];
    public Image[] UI_skill_select_space_mark = new Image[3];
    public Image bag_ui;
    public  Sprite OF_skill_space_sprite_deult;
    public Image[] OF_skill_space = new Image[3];                      //选择可用技能
    /// <summary>
    /// Skill ids for the three equip slots, parallel to OF_skill_space, with -1 for an empty slot;
    /// each index is saved under its own key.
    /// </summary>
    public int[] space_OF_skill_num = new int[3];
    /// <summary>
    /// One indicator per equip slot; skill_sel_show toggles all of them and skill_num_show toggles
    /// one.
    /// </summary>
    public GameObject[] skill_sel = new GameObject[3];

    public int  OF_skil_space_use = 0;

    public Sprite reward_space_sprite_deult;
    public Image[] reward_space = new Image[2];                      //奖励技能
    public Text[] reward_description = new Text[2];
    /// <summary>
    /// Skill ids currently offered in the two reward slots, filled by reward_spacing.
    /// </summary>
    public int[] reward_space_num = new int[2];
    public Sprite bag_open_sprite;
    public Sprite bag_close_sprite;
    public int reward_space_use=0;

    public Image thing_box_UI;
    public GameObject thing_obj;
    /// <summary>
    /// Tag of the inspected object; show_select_note switches on this value.
    /// </summary>
    public string thing_obj_tag;
    public Sprite sprite_out_thing;

    /// <summary>
    /// UI_state, UI_state_sprite and UI_state_turn share one index per status. The turn digit is
    /// taken from UI_num[turn], so a turn count must be between 0 and 9.
    /// </summary>
    public Image [] UI_state = new Image[3];
    public bool[] UI_state_flag = new bool[3];
    public Sprite[] UI_state_sprite=new Sprite[3];
    public Image[] UI_state_turn = new Image[3];
    public Sprite[] UI_num = new Sprite[10];
    public Text lever_text;
    public GameObject show_timws_obj;
    public Text enemy_num_skill;

    public GameObject option_set;

    public Text set_difficult;

    public GameObject log_obj;

    public Text log_text;
    public ScrollRect log_ScrollRect;
    public ScrollRect note_ScrollRect;
    /// <summary>
    /// Ranges from 0 to BGM_clip.Length, where the value equal to Length means no music.
    /// </summary>
    public int set_BGM_num;
    public Text BGM_UI;
    public Slider BGM_slider;
    public float BGM_value;
    public GameObject giveUp_reward_UI;
    public static UiManager UiManager_instance = null;                //UiManager单例
    /// <summary>
    /// The first instance becomes UiManager_instance, and a later duplicate destroys its own
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (UiManager_instance == null)
        {
            UiManager_instance = this;
        }else if(UiManager_instance != this)
        {
            Destroy(gameObject);
        }
        Get_UI();
    }

    /// <summary>
    /// FindGameObjectWithTag only returns active objects, so both tagged objects must be active at
    /// Awake. Caching box_UI here keeps it reachable after Init deactivates it.
    /// </summary>
    private void Get_UI()
    {
        Bullet_num_UI = GameObject.FindGameObjectWithTag("UI_Bullet_num").GetComponent<Image>();
        box_UI = GameObject.FindGameObjectWithTag("UI_Box");


    }


    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts at track index 0.
        set_BGM_num = PlayerPrefs.GetInt("bgm_num");
        // story_save stays 0 until story_exit sets it to 1; until then the volume is reset to 0.5
        // on every start.
        if (PlayerPrefs.GetInt("story_save") == 0)
        {
            PlayerPrefs.SetFloat("BGM_value", 0.5f);
        }
        BGM_value = PlayerPrefs.GetFloat("BGM_value");
        BGM_slider.value = BGM_value;

        // A value equal to the clip count means no music; otherwise the label is 1-based, so
        // set_BGM_num 0 shows "BGM1".
        if (set_BGM_num == GameManage.instance.BGM_clip.Length)
        {
            BGM_UI.text = "无BGM";
        }
        else
        {
            BGM_UI.text ="BGM"+(set_BGM_num+1);
        }
    }

    /// <summary>
    /// Hides every overlay, clears the note and turns off the skill indicators when a run begins.
    /// Unlike UI_Home_init, it does not call Init.
    /// </summary>
    public void UI_game_begin_init()
    {
        begin.SetActive(false);
        begin_img1.SetActive(false);
        rebegin.SetActive(false);
        overgame_text.SetActive(false);
        next_img.SetActive(false);
        suc_img.SetActive(false);
        UI_continue.SetActive(false);
        UI_note.SetActive(false);
        UI_game_note.text = string.Empty;
        UI_Pause_show.SetActive(false);
        UI_Pause_t_show.SetActive(false);
        UI_skill_select_space.SetActive(false);
        option_set.SetActive(false);
        skill_sel_show(false);
        log_obj.SetActive(false);

    }

    /// <summary>
    /// Shows the home screen. The continue button appears only when a saved level is above 0, and
    /// the story panel only while story_save is 0. It ends with Init, which resets the box and
    /// status icons.
    /// </summary>
    public void UI_Home_init()
    {
        begin_img1.SetActive(true);
        begin.SetActive(true);
        rebegin.SetActive(false);
        overgame_text.SetActive(false);
        next_img.SetActive(false);
        suc_img.SetActive(false);
        UI_note.SetActive(false);
        UI_Pause_show.SetActive(false);
        UI_Pause_t_show.SetActive(false);
        UI_skill_select_space.SetActive(false);
        option_set.SetActive(false);
        log_obj.SetActive(false);
        UI_game_note.text = string.Empty;

        int l = PlayerPrefs.GetInt("lever_save");
        if (l > 0)
        {
            UI_continue.SetActive(true);
        }
        else
        {
            UI_continue.SetActive(false);
        }
        int s = PlayerPrefs.GetInt("story_save");
        if (s == 0)
        {
            UI_story.SetActive(true);
        }
        Init();
    }

    /// <summary>
    /// Coroutine: the caller must start it with StartCoroutine. The restart button and game-over
    /// text appear half a second after the call.
    /// </summary>
    public IEnumerator UI_Pause()
    {
        yield return new WaitForSeconds(0.5f);
        rebegin.SetActive(true);
        overgame_text.SetActive(true);
    }

    /// <summary>
    /// Tutorial mode uses its own pause panel instead of the normal one.
    /// </summary>
    public void Game_pase(bool is_show)
    {
        if (GameManage.instance.is_teach)
        {
            UI_Pause_t_show.SetActive(is_show);
        }
        else
        {
            UI_Pause_show.SetActive(is_show);
        }


    }

    public void lever_show(int lever)
    {
        lever_text.text = "第" + lever + "关" ;
    }
    /// <summary>
    /// Sets Box_is_open to true first, so Box_open_or_close switches to closed and shows the closed
    /// bag sprite. Then it empties all eight box slots and the three status indicators.
    /// </summary>
    public void Init()                                                  //UI初始化事件
    {

        Bullet_num_UI.sprite = Bullet_num_image[0];
        Box_is_open = true;
        Box_open_or_close();
        clear_box();
        box_space_use = 0;

         disShow_state(0);
         disShow_state(1);
         disShow_state(2);
        skill_sel_show(false);
    }

    public void next_init()
    {
        disShow_state(0);
        disShow_state(1);
        disShow_state(2);
    }
    public void next_show(int i)
    {
        UI_next_node(i);
        next_img.SetActive(true);
    }

    public void next_del()
    {

        next_img.SetActive(false);
    }

    public void suc_show()
    {
        suc_img.SetActive(true);
        rebegin.SetActive(true);
    }

    /// <summary>
    /// Counts outside 0 to 7 are ignored, and the previous sprite stays.
    /// </summary>
    public void set_Bullet_num_image(int num)                             //设置子弹的数量
    {
        if(num>7||num<0)
        {
            return;
        }
        Bullet_num_UI.sprite = Bullet_num_image[num];
    }
    
    /// <summary>
    /// When the box is closed it opens, and when open it closes. The flag is flipped only after the
    /// panel and bag sprite are updated.
    /// </summary>
    public void Box_open_or_close()
    {
        if(!Box_is_open)
        {
            bag_ui.sprite = bag_open_sprite;
            box_UI.SetActive(true);
        }else
        { 
            bag_ui.sprite = bag_close_sprite;
            box_UI.SetActive(false);
        }
        Box_is_open = !Box_is_open;


    }

    /// <summary>
    /// First fit: the skill goes into the first slot holding -1. For ids [3,-1,-1,...] it lands in
    /// index 1. Returns false when all eight slots are taken.
    /// </summary>
    public bool box_spacing(skill_obj skill)                             //设置一个技能盒子的技能
    {
        for (int i = 0; i < space_skill_num.Length; i++)
        {
            if (space_skill_num[i] == -1)
            {
                skill_space[i].sprite = skill.img_sprite;
                space_skill_num[i] = skill.id;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Loops over skill_space.Length and writes space_skill_num at the same index; both arrays have
    /// eight entries.
    /// </summary>
    private void clear_box()                                             //清除所有技能盒子
    {
        for (int i = 0; i < skill_space.Length; i++)
        {
            skill_space[i].sprite = box_space_sprite_deult;
            space_skill_num[i] = -1;
        }
    }

    public void box_space_clear(int i)                                     //清除某个技能盒子
    {
        skill_space[i].sprite = box_space_sprite_deult;
        space_skill_num[i] = -1;
    }

    /// <summary>
    /// skill_num must have at least three entries. Each one goes through OF_skill_spacing, which
    /// also calls skill_init for that slot.
    /// </summary>
    public void OF_skill_init(int [] skill_num)
    {
        for (int i = 0; i < space_OF_skill_num.Length; i++)
        {
            OF_skill_spacing(skill_num[i], i);
        }
    }

    public void OF_skill_clear_all()
    {
        for (int i = 0; i < space_OF_skill_num.Length; i++)
        {
            OF_skill_space_clear(i);
        }
    }

    /// <summary>
    /// Only space_id is bounds-checked; skill_id is used directly as an index into skill_list. The
    /// slot stores that entry's id, and then skill_init receives the slot index.
    /// </summary>
    public bool OF_skill_spacing(int skill_id,int space_id)                             //设置一个技能可用盒子的技能
    {
        if(space_id>=space_OF_skill_num.Length || space_id < 0)
        {
            return false;
        }
        OF_skill_space[space_id].sprite = SKILL_manager.skill_instance.skill_list[skill_id].img_sprite;
        space_OF_skill_num[space_id] = SKILL_manager.skill_instance.skill_list[skill_id].id;
        SKILL_manager.skill_instance.skill_list[skill_id].skill_init(space_id);
        return true;
       
    }

    /// <summary>
    /// An emptied equip slot uses the box's default sprite, not OF_skill_space_sprite_deult.
    /// </summary>
    public void OF_skill_space_clear(int i)                                     //清除某个技能盒子
    {
        OF_skill_space[i].sprite = box_space_sprite_deult;
        space_OF_skill_num[i] = -1;
    }

    /// <summary>
    /// Fills a reward slot like OF_skill_spacing and adds the skill's description text, but does
    /// not call skill_init.
    /// </summary>
    public bool reward_spacing(int skill_id, int space_id)                             //设置一个奖励盒子的技能
    {
        if (space_id >= reward_space_num.Length || space_id < 0)
        {
            return false;
        }
        reward_space[space_id].sprite = SKILL_manager.skill_instance.skill_list[skill_id].img_sprite;
        reward_space_num[space_id] = SKILL_manager.skill_instance.skill_list[skill_id].id;

        reward_description[space_id].text = SKILL_manager.skill_instance.skill_list[skill_id].skill_description();
        return true;
    }



    /// <summary>
    /// A RaycastHit2D with a null transform means nothing was hit, and the panel resets. Otherwise
    /// the hit's sprite, object and tag are recorded before the note is built from the tag.
    /// </summary>
    public void show_thing(RaycastHit2D thing_gameobj)
    {
        if (thing_gameobj.transform != null)
        {
            thing_box_UI.sprite = thing_gameobj.transform.GetComponent<SpriteRenderer>().sprite;
            thing_obj = thing_gameobj.transform.gameObject;
            thing_obj_tag = thing_gameobj.transform.tag;
            show_select_note();
        }
        else
        {
            dis_show_thing();
        }
    }

    /// <summary>
    /// Item tags map to an index into skill_list, whose description is shown through
    /// show_game_note_if_add. The two box tags and the arrow tag show fixed notes instead, and the
    /// demon box note includes open_condition read from box_e. Unknown tags leave the note
    /// unchanged.
    /// </summary>
    public void show_select_note()
    {
        int skill_node_id = -1;
        // Reads the tag through the singleton, which is this same instance's field.
        switch (UiManager.UiManager_instance.thing_obj_tag)
        {
            case "resource_bullet":
                skill_node_id = 9;
                break;
            case "resource_boom":
                skill_node_id = 3;
                break;
            case "resource_box":
                show_game_note("宝藏箱子！可能是陷阱，谨慎打开！");
                break;
            case "resource_box_e":
                int op = thing_obj.GetComponent<box_e>().open_condition;
                show_game_note("恶魔宝箱！罪恶值超过"+op+"才能打开！");
                break;
            case "resource_stealth":
                skill_node_id = 4;
                break;
            case "resource_dis_poisoning":
                skill_node_id = 5;
                break;
            case "resource_unrivalled":
                skill_node_id = 6;
                break;
            case "resource_attack_fury":
                skill_node_id = 7;
                break;
            case "resource_fly":
                skill_node_id = 8;
                break;

            case "resource_die":
                skill_node_id = 10;
                break;
            case "resource_stun":
                skill_node_id = 11;
                break;
            case "resource_dis_ice":
                skill_node_id = 12;
                break;
            case "resource_eye":
                skill_node_id = 16;
                break;
            case "resource_change":
                skill_node_id = 19;
                break;
            case "resource_forget":
                skill_node_id = 22;
                break;
            case "resource_hack":
                skill_node_id = 23;
                break;
            case "resource_arrow":
                show_game_note("一支箭，需要有弓弩技能！");
                break;
            default:
                break;
        }
        if(skill_node_id>-1)
        {
            show_game_note_if_add("丢下！", SKILL_manager.skill_instance.skill_list[skill_node_id].skill_description());
        }
       

    }
    /// <summary>
    /// Resets the inspection panel to the empty-slot sprite and forgets the object and tag;
    /// show_out_thing clears the same state but uses its own sprite.
    /// </summary>
    public void dis_show_thing()
    {
        thing_box_UI.sprite = box_space_sprite_deult;
        thing_obj = null;
        thing_obj_tag = string.Empty;
    }

    public void show_out_thing()
    {
        thing_box_UI.sprite = sprite_out_thing;
        thing_obj = null;
        thing_obj_tag = string.Empty;
    }

    /// <summary>
    /// A turn count of 0 or less hides the indicator instead. For example, show_state(1, 3) shows
    /// status sprite 1 with the digit sprite UI_num[3].
    /// </summary>
    public void show_state(int num,int turn)
    {
        if (turn <= 0)
        {
            disShow_state(num);
            return;
        }
        UI_state[num].sprite = UI_state_sprite[num];
        UI_state_turn[num].sprite = UI_num[turn];
    }

    /// <summary>
    /// Changes only the digit and does not hide the indicator at zero; callers pass 0 to 9.
    /// </summary>
    public void state_turn_update(int num, int turn)
    {
        UI_state_turn[num].sprite = UI_num[turn];
    }
    public void disShow_state(int num)
    {
        UI_state[num].sprite = box_space_sprite_deult;
        UI_state_turn[num].sprite = box_space_sprite_deult;
    }

    /// <summary>
    /// Box slots are saved under space1_save to space8_save and equip slots under skill_save_space0
    /// to 2. Empty slots are saved as -1. An equip slot holding id 14 also stores the value
    /// returned by Get_or_set_gav(true, -1).
    /// </summary>
    public void UI_data_save()
    {
        PlayerPrefs.SetInt("space1_save", space_skill_num[0]);
        PlayerPrefs.SetInt("space2_save", space_skill_num[1]);
        PlayerPrefs.SetInt("space3_save", space_skill_num[2]);
        PlayerPrefs.SetInt("space4_save", space_skill_num[3]);
        PlayerPrefs.SetInt("space5_save", space_skill_num[4]);
        PlayerPrefs.SetInt("space6_save", space_skill_num[5]);
        PlayerPrefs.SetInt("space7_save", space_skill_num[6]);
        PlayerPrefs.SetInt("space8_save", space_skill_num[7]);
        for (int i = 0; i < space_OF_skill_num.Length; i++)
        {
            PlayerPrefs.SetInt("skill_save_space" + i, space_OF_skill_num[i]);
            if(space_OF_skill_num[i] == 14)
            {
                PlayerPrefs.SetInt("skill14_arrow", SKILL_manager.skill_instance.skill_list[14].Get_or_set_gav(true, -1));
            }
               
        }

    }

    /// <summary>
    /// Equip slots are refilled through OF_skill_spacing, which runs skill_init, or else cleared.
    /// Saved box ids are not put back into the box arrays here; instead skill_load runs for each
    /// non-negative one.
    /// </summary>
    public void UI_data_load()
    {
        int[] sks = new int[8];
        sks[0] = PlayerPrefs.GetInt("space1_save");
        sks[1] = PlayerPrefs.GetInt("space2_save");
        sks[2] = PlayerPrefs.GetInt("space3_save");
        sks[3] = PlayerPrefs.GetInt("space4_save");
        sks[4] = PlayerPrefs.GetInt("space5_save");
        sks[5] = PlayerPrefs.GetInt("space6_save");
        sks[6] = PlayerPrefs.GetInt("space7_save");
        sks[7] = PlayerPrefs.GetInt("space8_save");

        int skill_id;
        for (int i = 0; i < space_OF_skill_num.Length; i++)
        {
            skill_id = PlayerPrefs.GetInt("skill_save_space" + i);
            // A slot saved as -1 was empty and stays empty.
            if (skill_id > -1)
            {
                OF_skill_spacing(skill_id, i);
            }
            else
            {
                OF_skill_space_clear(i);
            }
            // Runs after OF_skill_spacing, so this call comes after skill_init for that slot.
            if(skill_id == 14 && PlayerPrefs.GetInt("skill14_arrow")==0)
            {
                SKILL_manager.skill_instance.skill_list[14].Get_or_set_gav(false, 0);
            }
        }

        for (int i = 0; i < sks.Length; i++)
        {
            if (sks[i] > -1)
            {

                    SKILL_manager.skill_instance.skill_list[sks[i]].skill_load();
       
            }
        }
    }

    /// <summary>
    /// Ignored unless game_action is set. A verticalNormalizedPosition of 1 scrolls to the top, and
    /// ForceUpdateCanvases applies the layout in the same frame.
    /// </summary>
    public void show_note()
    {
        if(!GameManage.instance.game_action)
        {
            return;
        }
        UI_note.SetActive(true);
        note_ScrollRect.verticalNormalizedPosition = 1;
        Canvas.ForceUpdateCanvases();
    }

    public void dis_show_note()
    {
        UI_note.SetActive(false);
    }

    /// <summary>
    /// Every note shown is also written to the log.
    /// </summary>
    public void show_game_note(string str)
    {
        UI_game_note.text = str;
        print_log(str + "\n");

    }

    /// <summary>
    /// If the current note is longer than 50 characters it is cleared before appending. A
    /// 60-character note plus "x" becomes just "x".
    /// </summary>
    public void show_game_note_add(string str)
    {
        if (UI_game_note.text.Length > 50)
        {
            UI_game_note.text =  string.Empty;
        }
        UI_game_note.text = UI_game_note.text + str;
        print_log(str + "\n");
    }

    /// <summary>
    /// Appends str2 only when the note equals str1 exactly; otherwise str2 replaces the note. Only
    /// str2 goes to the log.
    /// </summary>
    public void show_game_note_if_add(string str1, string str2)
    {
        if (UI_game_note.text == str1)
        {
            UI_game_note.text = UI_game_note.text + str2;
        }
        else
        {
            UI_game_note.text = str2;
        }
        print_log(str2 + "\n");
    }

    /// <summary>
    /// Works only while game_action is set. Saving story_save as 1 stops the home screen showing
    /// the story and stops Start resetting the volume; the tutorial then starts.
    /// </summary>
    public void story_exit()
    {
        if (GameManage.instance.game_action)
        {
            PlayerPrefs.SetInt("story_save", 1);
            UI_story.SetActive(false);
            GameManage.instance.teach_init();
        }
        
    }

    public void UI_next_node(int i)
    {
        UI_next_node_obj.text  =  "穿越第" + i + "道门" + "\n共12道门";
    }

    /// <summary>
    /// Opens the replacement dialog, copies the three equip sprites into it, remembers the pending
    /// skill id and marks slot 0.
    /// </summary>
    public void UI_select_skill_space(int id)
    {
        UI_select_note.text = "选择要替换的技能";
        UI_skill_select_space.SetActive(true);
        for (int i = 0; i < UI_skill_select_space_img.Length; i++)
        {
            UI_skill_select_space_img[i].sprite = OF_skill_space[i].sprite;
        }
        be_select_akill_id = id;
        UI_selcct_space(0);
    }

    /// <summary>
    /// Clears every mark to the default sprite, then marks the chosen slot.
    /// </summary>
    public void UI_selcct_space(int id)
    {
        if(id == be_selcct_space_id)
        {
            return;
        }
        for (int i = 0; i < UI_skill_select_space_img.Length; i++)
        {
            UI_skill_select_space_mark[i].sprite = OF_skill_space_sprite_deult;
        }
        UI_skill_select_space_mark[id].sprite = select_mark;
        be_selcct_space_id = id;
    }

    /// <summary>
    /// Rejects a skill already in any equip slot by comparing ids. Otherwise the skill goes into
    /// the marked slot, the game moves on with next, and the dialog hides. The pending ids are not
    /// reset here.
    /// </summary>
    public void skill_select_enable()
    {

        for (int i = 0; i < space_OF_skill_num.Length; i++)
        {
            if(be_select_akill_id == space_OF_skill_num[i])
            {
                UI_select_note.text = "你已存在此技能，你可以回到奖励页面选择其他奖励！";
                return;
            }
        }
        
        OF_skill_spacing(be_select_akill_id , be_selcct_space_id);
        GameManage.instance.next();
        UI_skill_select_space.SetActive(false);
    }

    /// <summary>
    /// Resetting both ids to -1 makes the next UI_selcct_space(0) repaint the marks.
    /// </summary>
    public void skill_select_dis()
    {
        UI_skill_select_space.SetActive(false);
        be_select_akill_id = -1;
        be_selcct_space_id = -1;
    }

    public void skill_enemy_add(int enemy_skill_num)
    {
        enemy_num_skill.text = ""+enemy_skill_num;
    }

    public void UI_option_show(bool is_show)
    {
        option_set.SetActive(is_show);
    }


    /// <summary>
    /// A difficulty of 0 is shown as easy; any other value is shown as hard.
    /// </summary>
    public void UI_show_difficult()
    {
        if(GameManage.instance.difficult==0)
        {
            set_difficult.text = "简单";
        }
        else
        {
            set_difficult.text = "困难";
        }
    }

    /// <summary>
    /// Flips between 0 and 1, saves through save_difficult, then refreshes the label.
    /// </summary>
    public void UI_set_difficult()
    {
        if (GameManage.instance.difficult == 0)
        {
            GameManage.instance.difficult = 1;
        }
        else
        {
            GameManage.instance.difficult = 0;
        }
        GameManage.instance.save_difficult();
        UI_show_difficult();
    }

    public void skill_sel_show(bool is_show)
    {
        for (int i = 0; i < skill_sel.Length; i++)
        {
            skill_sel[i].SetActive(is_show);
        }
    }
    public void skill_num_show(int i, bool is_show)
    {
        skill_sel[i].SetActive(is_show);
    }

    private void log_obj_init()
    {
        log_obj.SetActive(false);
        log_text.text = string.Empty;
    }

    /// <summary>
    /// Opening the log pauses the game, and Button_log_disShow unpauses it.
    /// </summary>
    public void Button_log_show()
    {
        GameManage.instance.pause = true;
        log_obj.SetActive(true);
        log_ScrollRect.verticalNormalizedPosition = 1;
        Canvas.ForceUpdateCanvases();
    }
    public void Button_log_disShow()
    {
        GameManage.instance.pause = false;
        log_obj.SetActive(false);
    }

    /// <summary>
    /// Prepends the newest entry under a red separator, so the latest entries are at the top, where
    /// opening the log scrolls.
    /// </summary>
    public void print_log(string str)
    {
        log_text.text = "\n<color=red>-------------</color>\n" + str+log_text.text;
    }

    public void clear_log()
    {
        log_text.text = string.Empty;
    }

    /// <summary>
    /// Cycles from 0 to BGM_clip.Length and back to 0. With three clips it goes 0, 1, 2, 3 (no
    /// music), then 0. Each step is saved and then applied.
    /// </summary>
    public void button_set_BGM()
    {
        if(set_BGM_num< GameManage.instance.BGM_clip.Length)
        {
            set_BGM_num = set_BGM_num + 1;
        }
        else
        {
            set_BGM_num = 0;
        }
        PlayerPrefs.SetInt("bgm_num", set_BGM_num);
        if (set_BGM_num == GameManage.instance.BGM_clip.Length)
        {
            BGM_UI.text = "无BGM";
        }
        else
        {
            BGM_UI.text = "BGM" + (set_BGM_num + 1);
        }

        GameManage.instance.set_bgm(set_BGM_num);
    }

    /// <summary>
    /// Passes the slider value to GameManage and saves it; Start later restores the slider from
    /// this key.
    /// </summary>
    public void button_slider()
    {
        float value= BGM_slider.value;
        GameManage.instance.set_bgm_value(value);
        PlayerPrefs.SetFloat("BGM_value", value);
    }

    public void button_GiveUP_reward()
    {
        giveUp_reward_UI.SetActive(true);
    }


    public void button_dis_GiveUP_reward()
    {
        giveUp_reward_UI.SetActive(false);
    }
}
