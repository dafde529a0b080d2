// Stand-in for UnityEngine.Application: an Android player whose data folder comes from GAME_DATA_PATH.
using System;
using System.IO;

namespace UnityEngine;

public static class Application
{
    public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
    public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
    public static int targetFrameRate { get; set; } = -1;

    // GAME_DATA_PATH (else $HOME/.game-standin) is the app's folder; as on Android, persistentDataPath is its "files"
    // folder, so what the game keeps beside it (FileManager's documents) stays inside too. Made on first use.
    public static string persistentDataPath
    {
        get
        {
            string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-standin");
            path = Path.Combine(path, "files");
            Directory.CreateDirectory(path);
            return path;
        }
    }
    public static string dataPath { get { return persistentDataPath; } }

    public static string loadedLevelName { get { return SceneLoader.s_LoadedName; } }
    // The level is loaded at the end of the current frame.
    public static void LoadLevel(string name) { Engine.s_PendingLevel = name; }

    public static void Quit()
    {
        Console.WriteLine("[quit]");
        Engine.QuitRequested = true;
        Engine.SendApplicationQuit();
        PlayerPrefs.Flush();
    }

    public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
}
