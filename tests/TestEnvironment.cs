using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// テスト全体の前に: セーブの置き場所を一時フォルダに向ける
static class TestEnvironment
{
    public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    [ModuleInitializer]
    internal static void Init()
    {
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
    }

    // Points the saves at a folder and drops what memory holds: the PlayerPrefs cache (the stand-in reloads it when the
    // folder changes), the singletons (saves, login status, server answers), and the engine's objects.
    public static void UseDataFolder(string path)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", path);
        PlayerPrefs.HasKey("");
        foreach (Type t in new[] { typeof(SaveDataManager), typeof(UserNetworkSaveData), typeof(LoginController), typeof(ResultDataManager), typeof(HeartReceiver) })
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.Reset();
    }

    // The program quits (PlayerPrefs written, as HostConsole.Quit does) and starts again on the saves of that folder:
    // nothing is kept in memory.
    public static void Restart(string home)
    {
        PlayerPrefs.Save();
        UseDataFolder(Path.Combine(DataPath, "elsewhere"));
        UseDataFolder(home);
    }
}
