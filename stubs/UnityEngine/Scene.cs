// Stand-in for Unity's scene loading: Resources/Scenes/NAME.json = {"roots":[ node, ... ]}, each node a view object
// inline or {"view":"Prefabs/…","name":"override",...} (format in ViewLoader.cs). Loading destroys all but
// DontDestroyOnLoad objects, makes every root (names kept, no "(Clone)"), prints "[scene] NAME", and runs
// Awake/OnEnable once all roots exist, as Unity does for a scene's objects.
using System.Linq;
using System.Text.Json;

namespace UnityEngine;

internal static class SceneLoader
{
    internal static string s_LoadedName = "";

    internal static void Load(string name)
    {
        using JsonDocument doc = Resources.ReadJson("Scenes/" + name);
        if (doc == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded: no Resources/Scenes/" + name + ".json"); return; }
        Engine.UnloadScene();
        s_LoadedName = name;
        GameObject[] roots = doc.RootElement.GetProperty("roots").EnumerateArray().Select(ViewLoader.Build).ToArray();
        System.Console.WriteLine("[scene] " + name);
        foreach (GameObject root in roots) Engine.Register(root);
        foreach (GameObject root in roots) Engine.RefreshActive(root);
    }
}
