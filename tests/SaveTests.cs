using System;
using System.IO;
using ServerStandIn;
using UnityEngine;
using UnityEngine.UI;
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

    [Fact]
    public void SavedCoinsAndItemsSurviveAResumeOnTheTitleBeforeTheLogin()
    {
        var server = new GameServerStandIn();
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + server.Port);
        UIMenuController.menuStatus = UIMenu.Status.Normal;
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        var host = new HostConsole(log);
        try
        {
            // a new Fivetalk player signs in (the app goes to the background and back) and quits; plays brought coins
            host.Start();
            foreach (string line in new[] { "tap btn_0", "wait 3", "tap btn_0", "pause", "resume", "wait 3", "quit" })
                host.Execute(line);
            var game = new GameStatus();
            game.Coin = 9005;
            game.HaveItem02 = 1;
            game.Save();
            Restart();

            // the next start: to the background and back on the player's title, then the login to the home
            host.Start();
            foreach (string line in new[] { "wait 2", "pause", "resume", "wait 1", "tap Root/btn_0", "wait 4" })
                host.Execute(line);
            Assert.Equal(UIMenu.State.RANKING_MENU, UIMenuController.menuCursor);
            Assert.Equal("9,005", host.Find("UI__newhdr(Clone)/coin").GetComponent<Text>().text);
            var saved = new GameStatus();
            saved.Load();
            Assert.Equal(9005, saved.Coin);
            Assert.Equal(1, saved.HaveItem02);
            Assert.DoesNotContain("[exception]", log.ToString());
        }
        finally
        {
            Console.SetOut(console);
            server.Stop();
        }
    }
}
