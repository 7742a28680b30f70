// The start: builds the main scene (or a sample scene) and plays it from typed commands.
using System;
using System.IO;

string prefs = "game.prefs.json";
int? seed = null;
string scene = "main";
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--seed": seed = int.Parse(args[++i]); break;
        case "--prefs": prefs = args[++i]; break;
        case "--scene": scene = args[++i]; break;
    }
}
string root = Session.ProjectRoot();
UnityEngine.Application.dataPath = root;
UnityEngine.Application.streamingAssetsPath = Path.Combine(root, "StreamingAssets");

var session = new Session(prefs, seed);
Console.Write(session.Start(scene));
string line;
while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Console.Write(session.Run(line));
}
