// The host's main scene: what the Unity scene asset holds, built in code with the scripts' own
// classes and the inspector values their code reads. Art and sound are blank named placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's main scene in code: layer numbers and bit masks, placeholder-sprite prefabs
/// for effects, items, shots, guards, towers and tiles, then one manager object whose game, map,
/// UI, tutorial and description components receive those prefabs, UI elements and masks as field
/// values, and last the player with its 26-skill list. Build clears and refills the Panels
/// registry, which Session reads to decide which buttons may be pressed and which panels the screen
/// shows. Each prefab is created before the component fields that hold it are set, and the guard
/// helper gives every guard the same masks and shared eye markers.
/// </summary>
public static class Layers
{
    /// <summary>
    /// Each value is a bit position used by Mask, so Wall = 8 stands for bit value 256 in a mask.
    /// </summary>
    public const int Default = 0, Wall = 8, Enemy = 9, Corpse = 10, Player = 11, Item = 12,
        Exit = 13, Fog = 14, Water = 15, Tower = 16, Deco = 17;
    /// <summary>
    /// Sets one bit per listed layer, e.g. Mask(Wall, Enemy) = (1 &lt;&lt; 8) | (1 &lt;&lt; 9) =
    /// 768; no arguments give 0, which matches nothing, and a repeated layer changes nothing
    /// because the bits are ORed.
    /// </summary>
    public static LayerMask Mask(params int[] layers)
    {
        int m = 0;
        foreach (int l in layers) m |= 1 << l;
        return m;
    }
}

/// <summary>
/// Build runs top to bottom once per scene load; the local helpers inside it close over prefabs
/// made earlier, such as the eye markers and the corpse.
/// </summary>
public static class MainScene
{
    /// <summary>The UI objects the host reports as panels, by name.</summary>
    public static readonly Dictionary<string, GameObject> Panels = new Dictionary<string, GameObject>();
    /// <summary>
    /// Each tag is used as both the name and the tag of a ground-item prefab on the Item layer;
    /// every tag except resource_arrow also goes into the loot list, so loot has 14 entries.
    /// </summary>
    public static readonly string[] ItemTags =
    {
        "resource_bullet", "resource_boom", "resource_stealth", "resource_dis_poisoning", "resource_unrivalled",
        "resource_attack_fury", "resource_fly", "resource_die", "resource_stun", "resource_dis_ice",
        "resource_eye", "resource_change", "resource_forget", "resource_hack", "resource_arrow",
    };

    /// <summary>
    /// The sprite carries the given name; Session.Screen reports sprites by name and tests for
    /// "empty" and "select_mark".
    /// </summary>
    static Sprite S(string name) => new Sprite(name);

    /// <summary>
    /// Without a parent the object is a scene root; when active is false it is switched off at
    /// creation.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Creates a root object holding one UI component of type T, and registers it in Panels only
    /// when panel is true.
    /// </summary>
    static T Ui<T>(string name, bool panel = false) where T : Component, new()
    {
        var go = Obj(name);
        if (panel) Panels[name] = go;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Panels start hidden unless asked otherwise; registering by name lets Session.Shows gate
    /// buttons on them, and a second panel with the same name replaces the first entry.
    /// </summary>
    static GameObject Panel(string name, bool active = false)
    {
        var go = Obj(name, null, active);
        Panels[name] = go;
        return go;
    }

    /// <summary>A prefab asset with a placeholder sprite and, when radius > 0, a circle collider.</summary>
    static GameObject Asset(string name, string tag = "Untagged", int layer = Layers.Deco, float radius = 0.18f,
        bool trigger = false, bool body = false)
    {
        // Tag and layer decide which of the masks set elsewhere in Build detect this prefab.
        var go = GameObject.CreateAsset(name);
        go.tag = tag;
        go.layer = layer;
        go.AddComponent<SpriteRenderer>().sprite = S(name);
        // A radius of 0 leaves the prefab without a collider, which suits the markers and effects
        // that are only drawn.
        if (radius > 0)
        {
            var c = go.AddComponent<CircleCollider2D>();
            c.radius = radius;
            c.isTrigger = trigger;
        }
        // The Rigidbody2D is added only on request: shots, guards, the corpse and arrows get one.
        if (body) go.AddComponent<Rigidbody2D>();
        return go;
    }

    /// <summary>
    /// The setter runs after AddComponent, so it configures the live component before the caller
    /// sees it.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static void Build()
    {
        // Clearing first keeps panels from an earlier load of the scene from staying in the
        // registry.
        Panels.Clear();
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(3.0f, 2.75f, -10f);

        // ------------------------------------------------------------ shared small prefabs
        var marker = Asset("select_mark", radius: 0);
        var eyeNormal = Asset("eye_normal", radius: 0);
        var eyeWarn = Asset("eye_warn", radius: 0);
        var eyeDanger = Asset("eye_danger", radius: 0);
        var viewPoint = Asset("view_point", radius: 0);
        var timesNum = Asset("times_num", radius: 0);
        var findWarn = Asset("find_warn", radius: 0);
        var splash = Asset("water_splash", radius: 0);
        var flame = Asset("flame", radius: 0);
        var flameWarn = Asset("flame_warn", radius: 0);
        var boomEffect = Asset("boom_effect", radius: 0);

        // ------------------------------------------------------------ ground items
        var items = new Dictionary<string, GameObject>();
        // Keyed by tag, so later code can look an item up by its resource name, such as
        // resource_arrow or resource_stealth.
        foreach (var tag in ItemTags) items[tag] = Asset(tag, tag, Layers.Item);
        var box = Asset("resource_box", "resource_box", Layers.Item);
        var boxE = Asset("resource_box_e", "resource_box_e", Layers.Item);
        // Only the resource_box_e prefab gets the box_e component; the plain box stays a bare
        // item.
        boxE.AddComponent<box_e>();
        var loot = new List<GameObject>();
        foreach (var tag in ItemTags) if (tag != "resource_arrow") loot.Add(items[tag]);

        // ------------------------------------------------------------ shots
        GameObject Shot<T>(string name) where T : movObj, new()
        {
            // A trigger collider plus a rigidbody lets a moving shot report overlaps without being
            // stopped by what it touches.
            var go = Asset(name, layer: Layers.Deco, trigger: true, body: true);
            go.AddComponent<T>();
            return go;
        }
        var fireShot = Shot<fire_enemy3_skill>("fire_shot");
        var iceShot = Shot<ice_enemy2_skill>("ice_shot");
        var waterShot = Shot<water_enemy3_skill>("water_shot");
        var towerShot = Shot<tower_hit>("tower_shot");
        var fireball = Shot<Bullet>("fireball");
        var arrowShot = Asset("arrow", layer: Layers.Deco, trigger: true, body: true);
        // The arrow is built by hand because its component also needs the resource_arrow item
        // prefab, which is excluded from loot.
        Add<arrow>(arrowShot, a => a.acr_arrow = items["resource_arrow"]);

        // ------------------------------------------------------------ guards
        var corpse = Asset("die_enemy", "die_enemy", Layers.Corpse, body: true);
        // One pushable corpse prefab serves every guard and the tutorial guard.
        Add<die_enemy>(corpse, d => d.is_can_be_push = true);
        GameObject Guard<T>(string name, int view, int warnView, int len, GameObject shot = null) where T : Enemy, new()
        {
            // view sets both the current and the normal view width, warnView the width used when
            // warned, and len the attack length.
            var go = Asset(name, "Enemy", Layers.Enemy, body: true);
            go.AddComponent<Animator>();
            var e = go.AddComponent<T>();
            e.Eye_obj = eyeNormal;
            // State markers are ordered normal, warn, danger, and the guard starts with the normal
            // one.
            e.Eye_obj_state = new[] { eyeNormal, eyeWarn, eyeDanger };
            e.eyeYpoint = viewPoint;
            e.die_sprite = S(name + "_die");
            e.view_W = view;
            e.normal_view_w = view;
            e.warn_view_w = warnView;
            e.attake_len = len;
            e.die_enemy = corpse;
            e.find_warn = findWarn;
            // Movement is blocked by walls, guards, corpses, the player and towers, but not by
            // water, unlike the player's own movement mask.
            e.blockinglayer = Layers.Mask(Layers.Wall, Layers.Enemy, Layers.Corpse, Layers.Player, Layers.Tower);
            e.blockinglayer_eye = Layers.Mask(Layers.Wall);
            e.eye_blockinglayer_player = Layers.Mask(Layers.Player, Layers.Corpse, Layers.Enemy);
            e.blockinglayer_enemy_die = Layers.Mask(Layers.Corpse);
            e.eye_blockinglayer = Layers.Mask(Layers.Wall);
            // The field is found by reflection, so a shot is passed only for guard types that
            // declare a public Instantiate_obj field; GetField would return null otherwise.
            if (shot != null) typeof(T).GetField("Instantiate_obj").SetValue(e, shot);
            return go;
        }
        // Nine guards, three per theme in the order water, ice, fire, matching the three-per-theme
        // floor, edge, exit and entrance arrays; Enemy1 and Enemy2 are reused under themed names,
        // so those differ only in name and sprite.
        var guards = new[]
        {
            Guard<Enemy1>("Enemy1", 1, 1, 1), Guard<Enemy2>("Enemy2", 1, 2, 1), Guard<water_Enemy3>("water_Enemy3", 1, 1, 2, waterShot),
            Guard<ice_enemy1>("ice_enemy1", 1, 1, 1), Guard<Enemy2>("Enemy2_ice", 1, 2, 1), Guard<ice_Enemy2>("ice_Enemy2", 1, 1, 2, iceShot),
            Guard<Enemy1>("Enemy1_fire", 1, 1, 1), Guard<Enemy2>("Enemy2_fire", 1, 2, 1), Guard<fire_Enemy3>("fire_Enemy3", 1, 1, 2, fireShot),
        };

        // ------------------------------------------------------------ towers
        GameObject Tower<T>(string name) where T : eyeObj, new()
        {
            // Towers get the "tower" tag that skill_hack targets, and they watch for the player
            // through walls only.
            var go = Asset(name, "tower", Layers.Tower);
            var t = go.AddComponent<T>();
            t.Eye_obj = eyeDanger;
            t.eyePointObj = viewPoint;
            t.blockinglayer = Layers.Mask(Layers.Wall);
            t.blockinglayer_eye = Layers.Mask(Layers.Wall);
            t.blockinglayer_eye_check = Layers.Mask(Layers.Player);
            // Only the sniper tower gets a projectile; a Monitor keeps no shot.
            if (t is sniperTower s) s.Instantiate_obj = towerShot;
            return go;
        }
        // The plain and ice Monitor prefabs share one component type and differ only in name and
        // sprite.
        var towers = new[] { Tower<Monitor>("Monitor"), Tower<Monitor>("Monitor_ice"), Tower<sniperTower>("sniperTower") };

        // ------------------------------------------------------------ tiles
        GameObject Floor(string name) => Asset(name, "floor", Layers.Default);
        // Walls carry both the "wall" tag, which Board draws as #, and the Wall layer that the
        // masks block on.
        GameObject Wall(string name) => Asset(name, "wall", Layers.Wall);
        // Water is tagged wall but sits on its own layer, so the player's movement mask (which
        // includes Water) stops at it while the guards' mask does not.
        var water = Asset("water", "wall", Layers.Water, trigger: true);
        Add<water_die>(water, w => w.water = splash);
        var grass = Floor("grass");
        // Grass is an ordinary floor tile whose brush_stealth component watches only for the
        // player.
        Add<brush_stealth>(grass, b => b.blockinglayer = Layers.Mask(Layers.Player));
        var ice = Asset("ice", "floor", Layers.Default, trigger: true);
        Add<ice_smooth>(ice, i =>
        {
            i.blockinglayer = Layers.Mask(Layers.Player);
            // Pushing across ice is stopped by walls, guards, corpses, towers and exits.
            i.blockinglayer_push = Layers.Mask(Layers.Wall, Layers.Enemy, Layers.Corpse, Layers.Tower, Layers.Exit);
        });
        var fire = Asset("fire_vent", "floor", Layers.Default, trigger: true);
        Add<fire_die>(fire, f =>
        {
            f.Eye_obj = eyeDanger;
            f.blockinglayer = Layers.Mask(Layers.Player);
            f.fire = flame;
            f.fire1 = flameWarn;
            // The fire vent reuses the tower projectile as its shot and the danger eye marker as
            // its warning.
            f.Instantiate_obj = towerShot;
        });

        // ------------------------------------------------------------ manager object
        var manager = Obj("GameManager");
        // Every manager component lives on this one object, and Session reaches each of them
        // through GameManage.instance's GetComponent.
        var gm = manager.AddComponent<GameManage>();
        var mp = manager.AddComponent<map>();
        var ui = manager.AddComponent<UiManager>();
        var teach = manager.AddComponent<teach_manager>();
        var sdes = manager.AddComponent<skill_des>();
        var mdes = manager.AddComponent<memory_des>();
        manager.AddComponent<SKILL_fun>();
        gm.BGM_audio = manager.AddComponent<AudioSource>();
        gm.BGM_clip = new[] { new AudioClip("BGM1"), new AudioClip("BGM2"), new AudioClip("BGM3") };
        gm.max_lever = 3;
        // Each id indexes the list built by Skills, and every skill named here is built there with
        // cast set to true.
        gm.skill_id_list = new[] { 15, 18, 20, 14, 21, 24, 25 };

        // A 10 by 12 map has 120 cells, the count Session.Board needs before it draws.
        mp.map_W = 10;
        mp.map_H = 12;
        mp.floorbrick = new[] { Floor("floor_water"), Floor("floor_ice"), Floor("floor_fire") };
        mp.wall_edge = new[] { Wall("edge_water"), Wall("edge_ice"), Wall("edge_fire") };
        // Six wall prefabs mixing hazard tiles (water, grass, ice, fire vent) with the ice and
        // fire rocks.
        mp.wall = new[] { water, grass, ice, Wall("rock_ice"), fire, Wall("rock_fire") };
        mp.exit = new[] { Asset("exit_water", "exit", Layers.Exit), Asset("exit_ice", "exit", Layers.Exit), Asset("exit_fire", "exit", Layers.Exit) };
        mp.entrance = new[] { Asset("entrance_water", radius: 0), Asset("entrance_ice", radius: 0), Asset("entrance_fire", radius: 0) };
        mp.enemy_obj = guards;
        mp.action_thing_obj = towers;
        // The plain box appears twice and resource_box_e once ahead of the 14 loot items, giving
        // 17 entries.
        var boxes = new List<GameObject> { box, box, boxE };
        boxes.AddRange(loot);
        mp.resource_box = boxes.ToArray();
        mp.resource_obj = loot.ToArray();
        mp.map_black = Asset("map_black", "fog", Layers.Fog);
        // Both fog fields hold the same prefab.
        mp.map_black1 = mp.map_black;

        // ------------------------------------------------------------ UI
        ui.Bullet_num_image = new Sprite[8];
        // Power sprites are named power0 to power7, and Screen reports the current one by that
        // name.
        for (int i = 0; i < 8; i++) ui.Bullet_num_image[i] = S("power" + i);
        var bullet = Obj("UI_Bullet_num");
        // The tag lets Session.Screen find this image with FindGameObjectWithTag.
        bullet.tag = "UI_Bullet_num";
        bullet.AddComponent<Image>();
        var bag = Obj("bag");
        bag.tag = "UI_Box";
        // The bag is made with Obj, so it starts active, and it is registered by hand so the item
        // and bagclose commands can see it.
        Panels["bag"] = bag;
        ui.box_space_sprite_deult = S("empty");
        ui.OF_skill_space_sprite_deult = S("empty");
        ui.reward_space_sprite_deult = S("empty");
        for (int i = 0; i < 8; i++) ui.skill_space[i] = Ui<Image>("bag_slot" + (i + 1));
        ui.overgame_text = Panel("game_over");
        ui.rebegin = Panel("restart_button");
        // The home buttons and home screen start shown; most other panels start hidden.
        ui.begin = Panel("home_buttons", true);
        ui.UI_continue = Panel("continue_button");
        ui.begin_img1 = Panel("home_screen", true);
        ui.next_img = Panel("reward_screen");
        ui.suc_img = Panel("success_screen");
        ui.UI_note = Panel("note_panel");
        ui.UI_game_note = Ui<Text>("note_line");
        ui.UI_Pause_show = Panel("pause_menu");
        ui.UI_Pause_t_show = Panel("pause_menu_tutorial");
        ui.UI_story = Panel("story_screen");
        ui.UI_next_node_obj = Ui<Text>("door_count");
        ui.select_mark = S("select_mark");
        ui.UI_skill_select_space = Panel("slot_chooser");
        ui.UI_select_note = Ui<Text>("slot_chooser_note");
        // Three cast slots, each with its chooser image, chooser mark, selection highlight and
        // status icons.
        for (int i = 0; i < 3; i++)
        {
            ui.UI_skill_select_space_img[i] = Ui<Image>("chooser_slot" + (i + 1));
            ui.UI_skill_select_space_mark[i] = Ui<Image>("chooser_mark" + (i + 1));
            ui.OF_skill_space[i] = Ui<Image>("cast_slot" + (i + 1));
            ui.skill_sel[i] = Obj("cast_slot_selected" + (i + 1));
            ui.UI_state[i] = Ui<Image>("state" + i);
            ui.UI_state_turn[i] = Ui<Image>("state_turn" + i);
        }
        // Status sprites in the order poisoned, invincible, frozen.
        ui.UI_state_sprite = new[] { S("poisoned"), S("invincible"), S("frozen") };
        ui.bag_ui = Ui<Image>("bag_button");
        ui.bag_open_sprite = S("bag_open");
        ui.bag_close_sprite = S("bag_closed");
        for (int i = 0; i < 2; i++)
        {
            ui.reward_space[i] = Ui<Image>("reward" + (i + 1));
            ui.reward_description[i] = Ui<Text>("reward_text" + (i + 1));
        }
        ui.thing_box_UI = Ui<Image>("underfoot");
        ui.sprite_out_thing = S("drop");
        // Digit sprites are named "0" to "9".
        for (int i = 0; i < 10; i++) ui.UI_num[i] = S(i.ToString());
        ui.lever_text = Ui<Text>("level_text");
        ui.show_timws_obj = timesNum;
        ui.enemy_num_skill = Ui<Text>("sin_text");
        ui.option_set = Panel("options");
        ui.set_difficult = Ui<Text>("difficulty_text");
        ui.log_obj = Panel("log_panel");
        ui.log_text = Ui<Text>("log_text");
        ui.log_ScrollRect = Ui<ScrollRect>("log_scroll");
        ui.note_ScrollRect = Ui<ScrollRect>("note_scroll");
        ui.BGM_UI = Ui<Text>("bgm_text");
        ui.BGM_slider = Ui<Slider>("volume_slider");
        ui.giveUp_reward_UI = Panel("give_up_confirm");

        // The skill book and letters panels start shown.
        sdes.skill_des_note = Panel("skill_book", true);
        sdes.skill_des_sprite_deult = S("empty");
        mdes.memory_des_note = Panel("letters", true);
        for (int i = 0; i < 6; i++)
        {
            sdes.skill_des_image[i] = Ui<Image>("skill_book_icon" + (i + 1));
            sdes.skill_des_text[i] = Ui<Text>("skill_book_text" + (i + 1));
            mdes.skill_des_text[i] = Ui<Text>("letter_text" + (i + 1));
        }

        // ------------------------------------------------------------ tutorial
        var teachExit = Asset("exit_teach", "Untagged", Layers.Deco, trigger: true);
        teachExit.AddComponent<teacher_over>();
        teach.exit_teach = teachExit;
        var mark = Asset("teach_mark", "Untagged", Layers.Deco, trigger: true);
        mark.AddComponent<mark>();
        teach.mark = mark;
        // The tutorial guard goes through the same Guard helper as the map guards, with view, warn
        // view and attack length all 1.
        teach.teacher_enemy_obj = Guard<enemy_teach>("enemy_teach", 1, 1, 1);
        teach.teacher_enemy_die_obj = corpse;
        teach.skip_obj = Panel("skip_button", true);
        teach.scr_obj = items["resource_stealth"];

        // ------------------------------------------------------------ player and skills
        var player = Obj("Player");
        player.tag = "Player";
        player.layer = Layers.Player;
        player.AddComponent<SpriteRenderer>().sprite = S("player");
        player.AddComponent<Animator>();
        var audio = player.AddComponent<AudioSource>();
        var pc = player.AddComponent<CircleCollider2D>();
        pc.radius = 0.18f;
        pc.isTrigger = true;
        player.AddComponent<Rigidbody2D>();
        var pm = player.AddComponent<playerMove>();
        var sm = player.AddComponent<SKILL_manager>();
        pm.Eye_obj = marker;
        pm.audio = audio;
        // Movement is blocked by water as well as walls, guards, corpses and towers, while pushes
        // use the same set without water and exits are checked on their own.
        pm.blockinglayer = Layers.Mask(Layers.Wall, Layers.Enemy, Layers.Corpse, Layers.Tower, Layers.Water);
        pm.Exit = Layers.Mask(Layers.Exit);
        pm.blockinglayer_push1 = Layers.Mask(Layers.Wall, Layers.Enemy, Layers.Corpse, Layers.Tower);
        pm.blockinglayer_push2 = Layers.Mask(Layers.Exit);
        pm.blockinglayer_thing = Layers.Mask(Layers.Item);
        pm.blockinglayer_eye = Layers.Mask(Layers.Fog);
        pm.Sprite_ice = S("player_ice");
        // Every public AudioClip field of playerMove gets a clip named after that field, so none
        // is left unset.
        foreach (var f in typeof(playerMove).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(pm, new AudioClip(f.Name));

        // All skill components live on one holder object, and the prefabs that skills spawn are
        // passed in by key.
        sm.skill_list = Skills(Obj("Skills"), items, new Dictionary<string, GameObject>
        {
            ["fireball"] = fireball, ["arrow"] = arrowShot,
            ["fire_circle"] = Trap<magic_fire>("fire_circle", t => { t.gameObject.AddComponent<Animator>(); t.ice_blockinglayer = Layers.Mask(Layers.Default); }),
            ["death_circle"] = Trap<magic_die>("death_circle"),
            ["stun_circle"] = Trap<magic_stun>("stun_circle"),
            ["bomb"] = Bomb(boomEffect),
            ["earth_wall"] = EarthWall(),
        });
    }

    /// <summary>
    /// A trap is a trigger prefab on the Deco layer; the setter configures its component once it is
    /// added.
    /// </summary>
    static GameObject Trap<T>(string name, Action<T> set = null) where T : Component, new()
    {
        var go = Asset(name, "Untagged", Layers.Deco, trigger: true);
        Add(go, set);
        return go;
    }

    static GameObject Bomb(GameObject effect)
    {
        // The bomb has no collider, and its component finds players and guards through its own
        // mask.
        var go = Asset("bomb", radius: 0);
        Add<magic_boom>(go, b =>
        {
            b.blockinglayer_boom = Layers.Mask(Layers.Player, Layers.Enemy);
            b.boom_obj = effect;
            b.clip = new AudioClip("boom");
        });
        return go;
    }

    static GameObject EarthWall()
    {
        // The earth wall uses the wall tag and layer, so every mask that includes Wall treats it
        // as a wall.
        var go = Asset("earth_wall", "wall", Layers.Wall);
        go.AddComponent<magic_soil>();
        return go;
    }

    /// <summary>The 26 skills at their fixed indices, each id equal to its index.</summary>
    static skill_obj[] Skills(GameObject holder, Dictionary<string, GameObject> items, Dictionary<string, GameObject> made)
    {
        // Placement targets: anything solid, plus water and exits.
        LayerMask place = Layers.Mask(Layers.Wall, Layers.Enemy, Layers.Corpse, Layers.Water, Layers.Tower, Layers.Exit);
        LayerMask aim = Layers.Mask(Layers.Wall, Layers.Enemy, Layers.Tower);
        // An empty mask, for skills that aim at nothing.
        LayerMask none = 0;
        // 26 slots; an id that is never put stays null.
        var list = new skill_obj[26];
        // Each call fills the shared fields, then the setter adds the skill's own fields, and the
        // skill is stored at its id.
        void Put<T>(int id, int len, LayerMask mask, string tag = "none", string item = null, bool cast = false,
            bool auto = false, Action<T> set = null) where T : skill_obj, new()
        {
            var s = holder.AddComponent<T>();
            s.id = id;
            s.attack_len = len;
            s.blockinglayer_attack = mask;
            s.tag = tag;
            s.is_skill = cast;
            s.is_auto_skill = auto;
            // The icon and the sound are named after the skill's class name.
            s.img_sprite = S(typeof(T).Name);
            s.clip = new AudioClip(typeof(T).Name);
            // The item must be one of the ItemTags keys, or the dictionary lookup throws.
            if (item != null) s.resource_obj = items[item];
            set?.Invoke(s);
            // A second Put with the same id would replace the first one.
            list[id] = s;
        }
        // Skills with cast true and no item are the ones listed in GameManage's skill_id_list,
        // together with ids 0, 1 and 2.
        Put<skill_gun>(0, 2, aim, "Enemy", cast: true, set: s => s.Instantiate_obj = made["fireball"]);
        Put<skill_door>(1, 2, Layers.Mask(Layers.Default), cast: true);
        Put<skill_push>(2, 1, Layers.Mask(Layers.Enemy, Layers.Corpse), cast: true);
        Put<skill_boom>(3, 1, place, item: "resource_boom", set: s => s.Instantiate_obj = made["fire_circle"]);
        Put<skill_stealth>(4, 0, none, item: "resource_stealth");
        Put<skill_dispoisoning>(5, 0, none, item: "resource_dis_poisoning");
        Put<skill_unrivalled>(6, 0, none, item: "resource_unrivalled");
        Put<skill_attack_fury>(7, 1, Layers.Mask(Layers.Enemy), item: "resource_attack_fury");
        Put<skill_fly>(8, 2, Layers.Mask(Layers.Default), item: "resource_fly");
        Put<skill_power>(9, 0, none, item: "resource_bullet");
        Put<skill_die>(10, 1, place, item: "resource_die", set: s => s.Instantiate_obj = made["death_circle"]);
        Put<skill_stun>(11, 1, place, item: "resource_stun", set: s => s.Instantiate_obj = made["stun_circle"]);
        Put<skill_dis_ice>(12, 0, none, item: "resource_dis_ice");
        Put<skill_memory>(13, 0, none);
        Put<skill_crossbow>(14, 2, aim, "Enemy", cast: true, set: s =>
        {
            s.Instantiate_obj = made["arrow"];
            s.skill_sprite_no_arrow = S("skill_crossbow_empty");
        });
        Put<skill_boom1>(15, 1, place, cast: true, set: s => s.Instantiate_obj = made["bomb"]);
        Put<skill_eye>(16, 1, place, item: "resource_eye", set: s => s.blockinglayer_eye = Layers.Mask(Layers.Fog));
        Put<skill_dis_skill_num>(17, 0, none);
        Put<skill_creat_wall>(18, 1, place, cast: true, set: s => s.Instantiate_obj = made["earth_wall"]);
        Put<skill_change>(19, 2, aim, "Enemy", item: "resource_change", set: s => s.blockinglayer_enemy = Layers.Mask(Layers.Enemy));
        Put<skill_dong>(20, 1, Layers.Mask(Layers.Enemy), cast: true);
        Put<skill_pas_Lucky>(21, 0, none, cast: true, auto: true);
        Put<skill_forgett>(22, 0, none, item: "resource_forget");
        // The hack skill targets objects tagged tower on the Tower layer.
        Put<skill_hack>(23, 1, Layers.Mask(Layers.Tower), "tower", item: "resource_hack", set: s => s.blockinglayer_check = Layers.Mask(Layers.Tower));
        Put<skill_pas_power>(24, 0, none, cast: true, auto: true);
        Put<skill_pas_steeath>(25, 1, Layers.Mask(Layers.Wall), cast: true, auto: true);
        return list;
    }
}
