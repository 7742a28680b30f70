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
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "StreamingAssets"))) root = Path.GetDirectoryName(root);
        Application.streamingAssetsPath = Path.Combine(root, "StreamingAssets");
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

    public static GameManage Gm => GameManage.instance;
    public static playerMove Player => playerMove.instan;
    public static map Map => map.map_instance;
    public static UiManager Ui => UiManager.UiManager_instance;

    /// <summary>Taps one step along a shortest walkable path toward the target cell.</summary>
    public string StepToward(int target)
    {
        int start = Player.map_id, count = Map.wOf.Count;
        var from = new System.Collections.Generic.Dictionary<int, int> { [start] = -1 };
        var queue = new System.Collections.Generic.Queue<int>(new[] { start });
        while (queue.Count > 0 && !from.ContainsKey(target))
        {
            int id = queue.Dequeue();
            for (int f = 0; f < 6; f++)
            {
                int n = Map.get_map_id_by_face(id, f);
                if (n < 0 || n >= count || from.ContainsKey(n) || !(n == target || Map.is_move(n, false))) continue;
                from[n] = id;
                queue.Enqueue(n);
            }
        }
        if (!from.ContainsKey(target)) return Do("skip");
        int step = target;
        while (from[step] != start) step = from[step];
        return Do("tap " + FaceTo(step));
    }

    /// <summary>The face from the player's cell to a neighbouring cell id, or -1.</summary>
    public static int FaceTo(int id) => Enumerable.Range(0, 6).FirstOrDefault(f => Map.get_map_id_by_face(Player.map_id, f) == id, -1);
}
