using System;
using System.IO;
using System.Runtime.CompilerServices;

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
}
