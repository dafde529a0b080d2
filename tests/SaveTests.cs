using System;
using System.IO;
using UnityEngine;
using Xunit;

// The saves (PlayerPrefs settings, the encrypted status files). Each test starts as a fresh install in its own data
// folder and reads its saves back after a restart.
[Collection("engine")]
public sealed class SaveTests : IDisposable
{
    private readonly string home = Path.Combine(TestEnvironment.DataPath, "saves-" + Guid.NewGuid().ToString("N"));

    public SaveTests()
    {
        TestEnvironment.UseDataFolder(home);
    }

    public void Dispose()
    {
        TestEnvironment.UseDataFolder(TestEnvironment.DataPath);
    }

    // The program quits and starts again: nothing is kept in memory.
    private void Restart()
    {
        TestEnvironment.Restart(home);
    }

    [Fact]
    public void SettingsHeartsAndHighScoreSurviveARestart()
    {
        SaveDataManager save = SaveDataManager.Instance;
        Assert.Equal(5, save.GetHeart());
        Assert.Equal(0, save.GetStockHeart());
        Assert.Equal(0, save.GetHighScores());
        Assert.Equal(string.Empty, save.GetRecoveryTime());
        Assert.Equal(0, save.GetBgmSetting());
        Assert.Equal(0, save.GetSeSetting());
        Assert.False(save.GetClearTutorialFlg());

        save.SaveHeart(2);
        save.SaveStockHeart(3);
        save.SaveRecoveryTime("2026/12/18 11:45:00");
        save.SaveHighScores(48210);
        save.SaveBgm(1);
        save.SaveSe(7);             // anything above 1 means OFF
        save.SaveTutorial(true);
        Restart();

        save = SaveDataManager.Instance;
        Assert.Equal(2, save.GetHeart());
        Assert.Equal(3, save.GetStockHeart());
        Assert.Equal("2026/12/18 11:45:00", save.GetRecoveryTime());
        Assert.Equal(48210, save.GetHighScores());
        Assert.Equal(1, save.GetBgmSetting());
        Assert.Equal(1, save.GetSeSetting());
        Assert.True(save.GetClearTutorialFlg());
    }

    [Fact]
    public void GameStatusIsSavedEncryptedAndReadBack()
    {
        string file = Path.Combine(Application.persistentDataPath, "@Bookshelf", Define.File.Game);
        var status = new GameStatus();
        status.Load();                      // no file yet: the default status, written at once
        Assert.True(File.Exists(file));
        Assert.Equal(0, status.Coin);     // a new player has no coins

        status.Coin = 1234;
        status.HaveItem03 = 2;
        status.Save();
        string stored = File.ReadAllText(file);
        Assert.DoesNotContain("Coin", stored);
        Assert.DoesNotContain("<", stored);
        Restart();

        var loaded = new GameStatus();
        loaded.Load();
        Assert.Equal(1234, loaded.Coin);
        Assert.Equal(2, loaded.HaveItem03);
    }

    [Fact]
    public void PlayerStatusStartsNewbornAndKeepsItsGrowth()
    {
        var player = new PlayerStatus();
        player.Load();                      // no file yet: the newborn of the growth table's first row
        Assert.Equal(1, player.Level);
        Assert.Equal(0, player.Experience);
        Assert.Equal(Common.Cache.Tables.Growth[0].Health, player.Health);
        Assert.True(new FileExtension().FileExists(Define.File.Player));

        player.AddExperience(Common.Cache.Tables.Growth[0].Experience + 50);
        player.LevelUp();
        player.Holder.Item02 = 1;
        player.Save();
        Restart();

        var loaded = new PlayerStatus();
        loaded.Load();
        Assert.Equal(2, loaded.Level);
        Assert.Equal(50, loaded.Experience);
        Assert.Equal(Common.Cache.Tables.Growth[1].Attack, loaded.Attack);
        Assert.Equal(1, loaded.Holder.Item02);
    }
}
