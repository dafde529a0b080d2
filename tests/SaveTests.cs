using System.IO;
using Xunit;

// D1: セーブ
public class SaveTests
{
    [Fact]
    public void GameStatusIsSavedEncryptedAndReadBack()
    {
        var status = new GameStatus();
        status.Coin = 1234;
        status.HaveItem03 = 2;
        status.Save();

        string file = Path.Combine(UnityEngine.Application.persistentDataPath, "@Bookshelf", Define.File.Game);
        string stored = File.ReadAllText(file);
        Assert.DoesNotContain("Coin", stored);

        var loaded = new GameStatus();
        loaded.Load();
        Assert.Equal(1234, loaded.Coin);
        Assert.Equal(2, loaded.HaveItem03);
    }
}
