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

    /// <summary>The face from the player's cell to a neighbouring cell id, or -1.</summary>
    public static int FaceTo(int id) => Enumerable.Range(0, 6).FirstOrDefault(f => Map.get_map_id_by_face(Player.map_id, f) == id, -1);
}
