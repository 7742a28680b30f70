using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The main scene as the host builds it, fed with the host's commands.</summary>
public sealed class Play
{
    public readonly Session Session;
    public readonly string Prefs;
    public string Last = "";

    public Play(int seed = 1, bool storySeen = true, string prefs = null, string scene = "main")
    {
        Application.streamingAssetsPath = Path.Combine(Session.ProjectRoot(), "StreamingAssets");
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Prefs = prefs ?? Path.Combine(Application.dataPath, "test.prefs.json");
        Session = new Session(Prefs, seed);
        if (storySeen) PlayerPrefs.SetInt("story_save", 1);
        Last = Session.Start(scene);
    }

    public string Do(params string[] commands)
    {
        foreach (var c in commands) Last = Session.Run(c);
        Assert.Empty(Engine.Errors);
        return Last;
    }

    /// <summary>A new run on seed 6's first floor with its guards and towers taken away.</summary>
    public static Play Floor()
    {
        var play = new Play(6);
        play.Do("begin");
        Quiet();
        play.Do("skip");
        return play;
    }

    /// <summary>Continues a saved run at a floor (0-based), as the home screen's continue does.</summary>
    public static Play At(int lever, int difficulty = 1, int sin = 0, int black = 0)
    {
        string prefs = Path.Combine(Directory.CreateTempSubdirectory().FullName, "test.prefs.json");
        PlayerPrefs.FilePath = prefs;
        PlayerPrefs.SetInt("lever_save", lever);
        PlayerPrefs.SetInt("difficult_save", difficulty);
        PlayerPrefs.SetInt("enemy_skill_num_save", sin);
        PlayerPrefs.SetInt("power_save", 5);
        PlayerPrefs.SetInt("is_black_save", black);
        for (int i = 1; i <= 8; i++) PlayerPrefs.SetInt("space" + i + "_save", -1);
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("skill_save_space" + i, i);
        var play = new Play(6, prefs: prefs);
        play.Do("continue");
        Quiet();
        play.Do("skip");
        return play;
    }

    public static GameManage Gm => GameManage.instance;
    public static playerMove Player => playerMove.instan;
    public static map Map => map.map_instance;
    public static UiManager Ui => UiManager.UiManager_instance;

    /// <summary>Taps one step along a shortest walkable path toward the target cell.</summary>
    public string StepToward(int target)
    {
        int start = Player.map_id, count = Map.wOf.Count;
        var corpses = Engine.Objects.Where(o => o.GetComponent<die_enemy>() != null).Select(o => o.transform.position).ToList();
        var from = new System.Collections.Generic.Dictionary<int, int> { [start] = -1 };
        var queue = new System.Collections.Generic.Queue<int>(new[] { start });
        while (queue.Count > 0 && !from.ContainsKey(target))
        {
            int id = queue.Dequeue();
            for (int f = 0; f < 6; f++)
            {
                int n = Map.get_map_id_by_face(id, f);
                if (n < 0 || n >= count || from.ContainsKey(n) || !(n == target || Map.is_move(n, false))
                    || corpses.Any(c => (c - Map.get_position_by_id(n)).sqrMagnitude < 0.01f)
                    || n != target && On(n).Any(o => o.GetComponent<water_die>() != null)) continue;
                from[n] = id;
                queue.Enqueue(n);
            }
        }
        if (!from.ContainsKey(target)) return Do("skip");
        int step = target;
        while (from[step] != start) step = from[step];
        return Do("tap " + FaceTo(step));
    }

    /// <summary>Takes the floor's guards and towers away, for tests of one part at a time.</summary>
    public static void Quiet()
    {
        foreach (var e in Gm.Enemy_list.ToList())
        {
            Gm.Enemy_list.Remove(e);
            Map.update_map_id_by_die(e.map_id);
            UnityEngine.Object.Destroy(e.gameObject);
        }
        foreach (var t in Gm.action_thing.Where(t => t.GetComponent<eyeObj>() != null).ToList())
        {
            Gm.action_thing.Remove(t);
            UnityEngine.Object.Destroy(t);
        }
    }

    /// <summary>Puts the player on a cell the way skill_change swaps it there.</summary>
    public static void PutPlayer(int cell)
    {
        Player.update_map_id(cell);
        Player.transform.position = Map.get_position_by_id(cell);
    }

    /// <summary>Spawns a guard from the floor's prefab list on a cell, as map.set_enemy does.</summary>
    public static Enemy PutGuard(int prefab, int cell)
    {
        Map.wOf[cell] = 8;
        var go = UnityEngine.Object.Instantiate(Map.enemy_obj[prefab], Map.get_position_by_id(cell), Quaternion.identity);
        go.GetComponent<Enemy>().init(cell);
        go.transform.parent = Map.manager_ememy;
        return go.GetComponent<Enemy>();
    }

    /// <summary>The tile objects standing on a cell.</summary>
    public static GameObject[] On(int cell) => Engine.Objects
        .Where(o => o.transform.parent != null && (o.transform.position - Map.get_position_by_id(cell)).sqrMagnitude < 0.01f).ToArray();

    /// <summary>A walkable cell with a plain floor tile (no grass, ice, fire, item or fog).</summary>
    public static bool Plain(int cell) => cell > 0 && cell < Map.wOf.Count && Map.is_road(cell)
        && On(cell).All(o => o.name.StartsWith("floor_") || o.GetComponent<Enemy>() != null);

    /// <summary>First run of n plain cells in a straight line along a face: cells[0] .. cells[n-1].</summary>
    public static int[] Line(int n, System.Func<int, bool> extra = null)
    {
        for (int start = 0; start < Map.wOf.Count; start++)
            for (int f = 0; f < 6; f++)
            {
                var cells = new int[n];
                cells[0] = start;
                for (int i = 1; i < n; i++) cells[i] = Map.get_map_id_by_face(cells[i - 1], f);
                if (cells.All(Plain) && (extra == null || extra(f))) return cells;
            }
        return null;
    }

    /// <summary>The face from one cell to a neighbouring cell, or -1.</summary>
    public static int Face(int from, int to) => Enumerable.Range(0, 6).FirstOrDefault(f => Map.get_map_id_by_face(from, f) == to, -1);

    /// <summary>The face from the player's cell to a neighbouring cell id, or -1.</summary>
    public static int FaceTo(int id) => Face(Player.map_id, id);
}
