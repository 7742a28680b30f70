// The host's player: runs the frames, turns typed commands into the taps and button clicks a
// player makes, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a loaded scene as a player would: Run parses one typed line, checks that the named button
/// sits on a showing panel, calls the matching game or UI method through Do, then lets Settle step
/// frames until the game waits again and returns what Screen reports as changed. Screen compares
/// the readable UI state with the values it printed last, kept in the shown dictionary, so a line
/// reappears only when its value differs. Scenes without GameManage accept only the sample
/// commands, and Board draws the map from object positions apart from that comparison.
/// </summary>
public class Session
{
    /// <summary>
    /// Upper bound on frames per Settle, so a game that never waits still hands control back.
    /// </summary>
    const int MaxFrames = 1200;
    /// <summary>
    /// Last printed value per screen line, used to print only changes.
    /// </summary>
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    /// <summary>The project folder: the nearest folder above the start that holds StreamingAssets.</summary>
    public static string ProjectRoot()
    {
        // Walks up from the program folder; GetDirectoryName returns null above the filesystem
        // root, and then the current folder is used.
        string root = AppContext.BaseDirectory;
        while (root != null && !System.IO.Directory.Exists(System.IO.Path.Combine(root, "StreamingAssets"))) root = System.IO.Path.GetDirectoryName(root);
        return root ?? ".";
    }

    public Session(string prefsPath, int? seed)
    {
        PlayerPrefs.FilePath = prefsPath;
        // The random state is seeded only when a seed is given, so runs with the same seed and
        // commands repeat.
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        Engine.RegisterScene("main", MainScene.Build);
        Engine.RegisterScene("s1", () => new GameObject("s1").AddComponent<Scene1Script>());
        Engine.RegisterScene("s2", () => new GameObject("s2").AddComponent<Scene2Script>());
        Engine.RegisterScene("xml", () => new GameObject("xml").AddComponent<xmlSave>().CreateXml("story.xml"));
    }

    public string Start(string scene = "main")
    {
        // The first Screen after loading prints every line, because shown starts empty.
        Engine.LoadScene(scene);
        Settle();
        return Screen();
    }

    /// <summary>
    /// GameManage.instance is null in the sample scenes, which is how the commands and Screen tell
    /// the two kinds of scene apart.
    /// </summary>
    static GameManage Gm => GameManage.instance;
    static SKILL_fun Fun => Gm.GetComponent<SKILL_fun>();
    static UiManager Ui => UiManager.UiManager_instance;

    /// <summary>Runs frames until the game waits for the player (or a frame cap).</summary>
    public void Settle(int atLeast = 2)
    {
        // Counts consecutive waiting frames: with atLeast 2, frame 0 never counts, frames 1 and 2
        // count if waiting, so at least three frames run before returning.
        int quiet = 0;
        for (int i = 0; i < MaxFrames && !Engine.QuitRequested; i++)
        {
            Engine.Step();
            quiet = i + 1 >= atLeast && Waiting() ? quiet + 1 : 0;
            if (quiet >= 2) return;
        }
    }

    static bool Waiting()
    {
        // Order matters: engine work first, then a scene without GameManage always waits, and an
        // inactive game never does, so Settle runs to the cap there.
        if (Engine.Busy) return false;
        if (Gm == null) return true;
        if (!Gm.game_action) return false;
        // Pause and success screens wait for a button, whatever turn state is left.
        if (Gm.pause || Gm.suc_flag) return true;
        return Gm.playerturn && !Gm.playerturn_flag && !playerMove.instan.is_action
            && !Gm.enemy_is_action && !Gm.action_thing_is_action;
    }

    /// <summary>Presses the mouse for one frame next to the player toward a face (0 left, 1 up-left,
    /// 2 up-right, 3 right, 4 down-right, 5 down-left).</summary>
    public static void Tap(int face)
    {
        // Clicks 60 screen pixels from the player at angle 180 - 60 * face degrees: face 0 gives
        // (-60, 0), face 3 gives (60, 0), and face 5 gives -120 degrees, about (-30, -52).
        Vector3 p = Camera.main.WorldToScreenPoint(playerMove.instan.transform.position);
        double a = Math.PI * (180 - 60 * face) / 180.0;
        Input.Click(new Vector3(p.x + (float)(60 * Math.Cos(a)), p.y + (float)(60 * Math.Sin(a)), 0));
    }

    public string Run(string line)
    {
        // Splits into at most two parts, so the argument keeps its inner spaces; blank lines and
        // lines starting with # do nothing.
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
        string cmd = parts[0].ToLowerInvariant(), arg = parts.Length > 1 ? parts[1] : "";
        if (cmd == "board") return Board();
        // Clearing the memory makes Screen print every line again.
        if (cmd == "screen") { shown.Clear(); return Screen(); }
        if (cmd == "help") return Help;
        string unknown = "unknown command: " + line + " (help lists them)\n";
        // Without a game manager only the sample commands reach Do; others are reported unknown.
        if (Gm == null && !SampleCommands.Contains(cmd)) return unknown;
        if (cmd != "story" && cmd != "wait" && Shows("story_screen"))
            return "(the story screen covers the screen: only its story button can be pressed)\n";
        // A panel list such as "pause_menu pause_menu_tutorial" is satisfied by any one of its
        // panels showing; commands absent from OnPanel are never gated.
        if (OnPanel.TryGetValue(cmd, out var panel) && !panel.Split(' ').Any(Shows))
            return "(no " + cmd + " button on screen: it is on " + panel.Replace(" ", " or ") + ")\n";
        // Frames run and the screen is read only after a recognized command.
        if (!Do(cmd, arg)) return unknown;
        Settle();
        return Screen();
    }

    /// <summary>
    /// activeInHierarchy makes a panel under a hidden parent count as hidden.
    /// </summary>
    static bool Shows(string panel) => MainScene.Panels.TryGetValue(panel, out var go) && go != null && go.activeInHierarchy;

    /// <summary>What a sample scene (no GameManage) can take: its OnGUI buttons, the mouse, frames and quit.</summary>
    static readonly string[] SampleCommands = { "press", "type", "click", "wait", "quit" };

    /// <summary>Buttons that sit on a panel (or on one of several) and can only be pressed while it shows.</summary>
    static readonly Dictionary<string, string> OnPanel = new Dictionary<string, string>
    {
        ["begin"] = "home_buttons", ["continue"] = "continue_button", ["story"] = "story_screen", ["restart"] = "restart_button",
        ["item"] = "bag", ["bagclose"] = "bag", ["resume"] = "pause_menu pause_menu_tutorial",
        ["home"] = "pause_menu", ["exittutorial"] = "pause_menu_tutorial", ["reteach"] = "home_buttons", ["reward"] = "reward_screen", ["giveup"] = "reward_screen",
        ["giveupyes"] = "give_up_confirm", ["giveupno"] = "give_up_confirm", ["choose"] = "slot_chooser", ["confirm"] = "slot_chooser",
        ["cancel"] = "slot_chooser", ["optionsclose"] = "options", ["difficulty"] = "options", ["bgm"] = "options", ["volume"] = "options",
        ["logclose"] = "log_panel", ["notesclose"] = "note_panel", ["skillsprev"] = "skill_book", ["skillsnext"] = "skill_book",
        ["skillsclose"] = "skill_book", ["lettersprev"] = "letters", ["lettersnext"] = "letters", ["lettersclose"] = "letters",
    };

    bool Do(string cmd, string arg)
    {
        // n is the first argument word, or 0 when it is not a number, so a bare tap uses face 0
        // and "reward" with anything but 1 picks reward 2.
        int n = int.TryParse(arg.Split(' ')[0], out var v) ? v : 0;
        switch (cmd)
        {
            case "tap": Tap(n); return true;
            // Needs two numbers; otherwise no case matches and the command is reported unknown.
            case "click" when arg.Split(' ') is var xy && xy.Length >= 2 && float.TryParse(xy[0], out var x) && float.TryParse(xy[1], out var y):
                Input.Click(new Vector3(x, y, 0));
                return true;
            // Steps at least one frame, and Run's Settle still follows.
            case "wait": for (int i = 0; i < Math.Max(n, 1); i++) Engine.Step(); return true;
            // "type 2 hello world" passes 2 and "hello world"; with no space the text is empty.
            case "type": GUILayout.Type(n, arg.Contains(' ') ? arg.Substring(arg.IndexOf(' ') + 1) : ""); return true;
            case "press": GUILayout.Click(arg); return true;
            case "begin": Gm.begin_game(); return true;
            case "continue": Gm.cotinue_Game(); return true;
            case "restart": Gm.rebegin_game(); return true;
            case "home": Gm.Home(); return true;
            case "skip": Gm.skip(); return true;
            case "pause": Gm.game_pase_fun(); return true;
            case "resume": Gm.game_pause_dis_fun(); return true;
            case "quit": if (Gm == null) Application.Quit(); else Gm.game_exit(); return true;
            case "reteach": Gm.re_teach(); return true;
            case "exittutorial": Gm.teach_over(); return true;
            // An n outside 1 to 3 matches no case, so the command is reported unknown; item and
            // choose work the same way.
            case "slot" when n >= 1 && n <= 3: new Action[] { Fun.OF_skill_apace1, Fun.OF_skill_apace2, Fun.OF_skill_apace3 }[n - 1](); return true;
            case "fire": Fun.FireSkill(); return true;
            case "push": Fun.PushSkill(); return true;
            case "door": Fun.DoorSkill(); return true;
            case "bag": Fun.BOX_open(); return true;
            case "bagclose": Fun.BOX_close(); return true;
            case "item" when n >= 1 && n <= 8:
                new Action[] { Fun.Box_space1, Fun.Box_space2, Fun.Box_space3, Fun.Box_space4, Fun.Box_space5,
                    Fun.Box_space6, Fun.Box_space7, Fun.Box_space8 }[n - 1]();
                return true;
            case "pick": Fun.get_thing(); return true;
            case "prev": playerMove.instan.thing_pre(); return true;
            case "next": playerMove.instan.thing_next(); return true;
            case "reward": (n == 1 ? (Action)Fun.reward_sec1 : Fun.reward_sec2)(); return true;
            case "choose" when n >= 1 && n <= 3: new Action[] { Fun.select_akill_space1, Fun.select_akill_space2, Fun.select_akill_space3 }[n - 1](); return true;
            case "confirm": Ui.skill_select_enable(); return true;
            case "cancel": Ui.skill_select_dis(); return true;
            case "giveup": Ui.button_GiveUP_reward(); return true;
            case "giveupyes": Fun.giveUp_reward_sure(); return true;
            case "giveupno": Ui.button_dis_GiveUP_reward(); return true;
            case "options": Ui.UI_option_show(true); Ui.UI_show_difficult(); return true;
            case "optionsclose": Ui.UI_option_show(false); return true;
            case "difficulty": Ui.UI_set_difficult(); return true;
            case "bgm": Ui.button_set_BGM(); return true;
            // The slider value is set before the slider handler runs, so the handler reads the new
            // value.
            case "volume" when float.TryParse(arg, out var volume): Ui.BGM_slider.value = volume; Ui.button_slider(); return true;
            case "log": Ui.Button_log_show(); return true;
            case "logclose": Ui.Button_log_disShow(); return true;
            case "notes": Ui.show_note(); return true;
            case "notesclose": Ui.dis_show_note(); return true;
            case "story": Ui.story_exit(); return true;
            case "skills": Gm.GetComponent<skill_des>().skill_des_note_open(); return true;
            case "skillsprev": Gm.GetComponent<skill_des>().note_pre(); return true;
            case "skillsnext": Gm.GetComponent<skill_des>().note_next(); return true;
            case "skillsclose": Gm.GetComponent<skill_des>().skill_des_note_close(); return true;
            case "letters": Gm.GetComponent<memory_des>().memory_des_note_open(); return true;
            case "lettersprev": Gm.GetComponent<memory_des>().note_pre(); return true;
            case "lettersnext": Gm.GetComponent<memory_des>().note_next(); return true;
            case "lettersclose": Gm.GetComponent<memory_des>().memory_des_note_close(); return true;
        }
        return false;
    }

    /// <summary>What the screen shows, as name: value lines; only the lines that changed since the
    /// last call are printed.</summary>
    public string Screen()
    {
        // Lines added only under a condition disappear from now when it fails, and are then
        // reported as closed.
        var now = new Dictionary<string, string>();
        if (Gm == null)
            now["gui"] = string.Join(" | ", GUILayout.Shown);
        else
        {
            now["panels"] = string.Join(" ", MainScene.Panels.Where(p => p.Value != null && p.Value.activeInHierarchy).Select(p => p.Key));
            now["note"] = Ui.UI_game_note.text.Replace("\n", " ");
            if (Ui.next_img.activeSelf) now["reward"] = Ui.UI_next_node_obj.text.Replace("\n", " ") + " | 1: "
                + Name(Ui.reward_space[0].sprite) + " " + Ui.reward_description[0].text + " | 2: " + Name(Ui.reward_space[1].sprite) + " " + Ui.reward_description[1].text;
            if (Ui.UI_skill_select_space.activeSelf)
                now["chooser"] = Ui.UI_select_note.text + " | " + string.Join(" ", Enumerable.Range(0, 3).Select(i =>
                    Name(Ui.UI_skill_select_space_img[i].sprite) + (Name(Ui.UI_skill_select_space_mark[i].sprite) == "select_mark" ? "*" : "")));
            if (Gm.is_teach || Ui.lever_text.text != "") now["level"] = Ui.lever_text.text;
            // A missing tagged object gives null through ?. and prints as "-".
            now["power"] = Name(GameObject.FindGameObjectWithTag("UI_Bullet_num")?.GetComponent<Image>().sprite);
            now["sin"] = Ui.enemy_num_skill.text;
            now["cast slots"] = string.Join(" ", Ui.OF_skill_space.Select(i => Name(i.sprite)));
            now["bag"] = string.Join(" ", Ui.skill_space.Select(i => Name(i.sprite)));
            now["underfoot"] = Name(Ui.thing_box_UI.sprite);
            // Only status slots whose icon is not "empty" are listed, each as icon:turn sprite.
            now["states"] = string.Join(" ", Enumerable.Range(0, 3).Where(i => Name(Ui.UI_state[i].sprite) != "empty")
                .Select(i => Name(Ui.UI_state[i].sprite) + ":" + Name(Ui.UI_state_turn[i].sprite)));
            // The options line is always present and empty while options are closed, so closing
            // prints "options: " rather than "(closed)".
            now["options"] = Ui.option_set.activeSelf ? Ui.set_difficult.text + " " + Ui.BGM_UI.text + " volume " + Ui.BGM_slider.value : "";
            // Log entries are joined with " / " in place of their red separator lines.
            if (Ui.log_obj.activeSelf) now["log"] = Ui.log_text.text.Replace("\n<color=red>-------------</color>\n", " / ").Trim();
            var des = Gm.GetComponent<skill_des>();
            if (des.skill_des_note.activeSelf)
                now["skill book"] = string.Join(" | ", des.skill_des_image.Select((img, i) => Name(img.sprite) + " " + des.skill_des_text[i].text));
            var mem = Gm.GetComponent<memory_des>();
            if (mem.memory_des_note.activeSelf)
                now["letters"] = string.Join(" | ", mem.skill_des_text.Select(t => t.text).Where(t => t != ""));
        }
        var sb = new StringBuilder();
        foreach (var kv in now)
        {
            // Unchanged lines are skipped; new and changed ones are stored and printed.
            if (shown.TryGetValue(kv.Key, out var old) && old == kv.Value) continue;
            shown[kv.Key] = kv.Value;
            sb.AppendLine(kv.Key + ": " + kv.Value);
        }
        // The key list is copied with ToList, because removing from shown while enumerating its
        // keys would fail.
        foreach (var gone in shown.Keys.Except(now.Keys).ToList())
        {
            shown.Remove(gone);
            sb.AppendLine(gone + ": (closed)");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Null sprites print as "-".
    /// </summary>
    static string Name(UnityEngine.Object o) => o == null ? "-" : o.name;

    /// <summary>The floor as text, read from the scene's objects: one cell a character, top row first.</summary>
    public static string Board()
    {
        var m = map.map_instance;
        // Draws only once the map has recorded at least map_W * map_H entries, 120 for a 10 by 12
        // map.
        if (m == null || m.wOf.Count < m.map_W * m.map_H) return "no floor";
        var cells = new char[m.map_W * m.map_H];
        // The rank stored per cell decides which object's symbol wins; an equal rank lets a later
        // object overwrite, and fog at rank 10 hides everything.
        var rank = new int[cells.Length];
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var (c, r) = Symbol(go);
            if (c == ' ') continue;
            for (int id = 0; id < cells.Length; id++)
            {
                // An object fills a cell when it lies within 0.1 units of the cell centre (squared
                // distance 0.01).
                if ((m.get_position_by_id(id) - go.transform.position).sqrMagnitude > 0.01f || r < rank[id]) continue;
                cells[id] = c;
                rank[id] = r;
            }
        }
        var sb = new StringBuilder();
        // Rows print from the top, each indented by its row number, so row 11 starts 11 spaces in
        // and row 0 at the margin; a cell nothing covered prints ?.
        for (int row = m.map_H - 1; row >= 0; row--)
        {
            sb.Append(new string(' ', row));
            // The cell at row 2, column 3 of a 10-wide map is index 2 * 10 + 3 = 23.
            for (int col = 0; col < m.map_W; col++) sb.Append(cells[row * m.map_W + col] == '\0' ? '?' : cells[row * m.map_W + col]).Append(' ');
            sb.AppendLine();
        }
        sb.AppendLine("@ player, E guard (s stunned, ! alert), x corpse, T tower, # wall, ~ water, \" grass, = ice, ^ fire, * item, > exit, m mark, . floor, % fog");
        return sb.ToString();
    }

    /// <summary>
    /// Checks run in order and the first match wins, so a guard's Enemy component counts before its
    /// layer, and stun shows before alert.
    /// </summary>
    static (char, int) Symbol(GameObject go)
    {
        if (go.GetComponent<playerMove>() != null) return ('@', 9);
        var e = go.GetComponent<Enemy>();
        if (e != null) return (e.time_stun > 0 ? 's' : e.danger || e.warn ? '!' : 'E', 8);
        if (go.GetComponent<die_enemy>() != null) return ('x', 7);
        if (go.GetComponent<eyeObj>() != null) return ('T', 7);
        if (go.layer == Layers.Fog) return ('%', 10);
        if (go.layer == Layers.Item) return ('*', 6);
        if (go.layer == Layers.Exit || go.GetComponent<teacher_over>() != null) return ('>', 5);
        if (go.GetComponent<mark>() != null) return ('m', 5);
        if (go.GetComponent<water_die>() != null) return ('~', 2);
        if (go.GetComponent<brush_stealth>() != null) return ('"', 2);
        if (go.GetComponent<ice_smooth>() != null) return ('=', 2);
        if (go.GetComponent<fire_die>() != null) return ('^', 2);
        if (go.tag == "wall") return ('#', 3);
        if (go.tag == "floor") return ('.', 1);
        return (' ', 0);
    }

    /// <summary>
    /// Lists the commands that Run and Do accept, grouped by screen.
    /// </summary>
    public const string Help = @"commands:
  begin | continue | restart | home | skip | pause | resume | exittutorial | quit | story | reteach
  tap F (face 0 left, 1 up-left, 2 up-right, 3 right, 4 down-right, 5 down-left) | click X Y | wait N
  slot 1-3 | fire | push | door | bag | bagclose | item 1-8 | pick | prev | next
  reward 1-2 | choose 1-3 | confirm | cancel | giveup | giveupyes | giveupno
  options | optionsclose | difficulty | bgm | volume V | log | logclose | notes | notesclose
  skills | skillsprev | skillsnext | skillsclose | letters | lettersprev | lettersnext | lettersclose
  type N TEXT | press LABEL (OnGUI scenes, which also take click, wait and quit) | board | screen | help
";
}
