using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Item = Define.State.Item;
using Weapon = FriendlyFire.WeaponKind;

// The game scene as the program runs it (HostConsole.Start("game"), input lines, game-time frames), and the
// rules a play rests on. Items, enemy fire, enemies and coins are put on the player the way a play brings them there (the
// collision does the rest); kills go through MonsterScript.HitAmmo as a bullet's collision does.
[Collection("engine")]
public sealed class GameTests : IDisposable
{
    private readonly HostConsole host = new HostConsole(TextWriter.Null);
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();

    private static GameCanvasController Canvas => Common.GameCanvas;
    private static GameMainWindow Main => Canvas.Windows.Main;
    private static MainCharacter Player => Canvas.Monster.Player;

    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        new FileExtension().Delete(Define.File.Player);
        new FileExtension().Delete(Define.File.Game);
        Common.Cache.SelectedStage = 0;
        SaveDataManager.Instance.SaveHeart(5);
        SaveDataManager.Instance.SaveHighScores(0);
        SaveDataManager.Instance.SaveStockHeart(0);
        Console.SetOut(TextWriter.Synchronized(log));
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        // An exception in a callback is logged and the frame goes on: a test that logged one has failed.
        Assert.DoesNotContain("[exception]", log.ToString());
    }

    // ---- helpers ----

    private void StartGame()
    {
        host.Start("game");
        UnityEngine.Random.seed = 3;   // after GameCanvasController.Start seeded from the clock
    }

    // Runs frames for that much game time, or until `until` holds (then true).
    private bool Play(float seconds, Func<bool> until = null, Action everyFrame = null)
    {
        for (float t = 0; t < seconds; t += HostConsole.FrameTime)
        {
            if (until != null && until()) return true;
            host.Run(HostConsole.FrameTime);
            everyFrame?.Invoke();
        }
        return until != null && until();
    }

    private static MonsterScript[] Enemies() =>
        Canvas.Container.Enemy.GetComponentsInChildren<MonsterScript>().Where(m => m.Status.Health > 0).ToArray();

    private static T[] In<T>(GameObject container) where T : Component => container.GetComponentsInChildren<T>();

    private static bool Shown(GameObject container, string name) => container.transform.Find(name) != null;

    // An object from the scene's own hangars, dropped where a play would bring it.
    private GameObject Put(GameObject hangar, Vector3 at, GameObject container)
    {
        GameObject clone = Common.LoadGameObject(hangar, at, Quaternion.identity);
        clone.transform.parent = container.transform;
        Play(0.05f);
        return clone;
    }

    private GameObject PutItem(Item kind) => Put(Canvas.Item.Hangar[(int)kind], Player.transform.position, Canvas.Container.Item);

    private void Shoot(int attack)
    {
        GameObject fire = Common.LoadGameObject(Resources.Load<GameObject>("Prefabs/Game/EnemyFire"), Player.transform.position, Quaternion.identity);
        fire.transform.parent = Canvas.Container.Ammo.transform;
        fire.GetComponent<MonsterFire>().Attack = attack;
        Play(0.05f);
    }

    // Drops that the game makes itself are taken away, so that only the items a test puts count.
    private static void TakeDrops()
    {
        foreach (ItemScript drop in In<ItemScript>(Canvas.Container.Item))
        {
            drop.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(drop.gameObject);
        }
    }

    // ---- a play, pause, game over, scenario ----

    [Fact]
    public void WavesComeAndThePlayerDragsShieldsAndShootsThemForScore()
    {
        StartGame();
        host.Execute("wait 3");
        Assert.Equal(GameStateScript.StateKind.GamePlay, GameStateScript.State);
        MonsterScript[] wave = Enemies();
        Assert.NotEmpty(wave);
        Assert.All(wave, m => Assert.Contains(Canvas.Formation.Farm, f => f == m.Unit.Farm && f.Position.Contains(m.gameObject)));

        host.Execute("down 0 -7");
        host.Execute("drag 2 -7");
        Assert.Equal(2f, Player.transform.position.x, 2);
        for (int i = 0; i < 8; i++) host.Execute(i % 2 == 0 ? "drag 2 -6.5" : "drag 2 -7");
        GameObject shield = Canvas.PlayerController.Shield;
        Assert.NotNull(shield);
        host.Execute("up");
        Assert.Equal(ShieldScript.StateKind.Move, shield.GetComponent<ShieldScript>().State);

        host.Execute("wait 10");
        Assert.True(Scoring.Score > 0);
        Assert.Equal(Scoring.Score.ToString(), Main.Score.text);
        Assert.Contains(wave, m => m == null);
        Assert.True(Scoring.Distance > 100);
        Assert.Equal(Scoring.Distance.ToString(), Main.Distance.text);
    }

    [Fact]
    public void PauseFreezesThePlayThenResumesShowsTheAdOrGivesUpToTheMenu()
    {
        StartGame();
        host.Execute("wait 4");
        host.Execute("key escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameStateScript.StateKind.Pause, GameStateScript.State);
        Assert.NotNull(host.Find("pose_window"));
        MonsterScript enemy = Enemies().First();
        Vector3 at = enemy.transform.position;
        int distance = Scoring.Distance;
        host.Execute("wait 1");
        Assert.Equal(at, enemy.transform.position);
        Assert.Equal(distance, Scoring.Distance);

        host.Execute("tap pose_osusume");
        Assert.Contains("[ad] interstitial", log.ToString());
        host.Execute("tap pose_return");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameStateScript.StateKind.GamePlay, GameStateScript.State);
        Assert.Null(host.Find("pose_window"));
        host.Execute("wait 1");
        Assert.True(Scoring.Distance > distance);

        host.Execute("tap pose");
        Assert.Equal(0f, Time.timeScale);
        host.Execute("tap pose_giveup");
        host.Execute("wait 1");
        Assert.Equal("UIMenu2", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GameOverSpendsAHeartToContinueThenSavesTheResultWithTheItemsTakenAndLevelsUp()
    {
        // a registered player: the game over sends the score to the server and brings back the ranking that shows it
        var server = new ServerStandIn.GameServerStandIn();
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + server.Port);
        string registered = new System.Net.Http.HttpClient().PostAsync("http://127.0.0.1:" + server.Port + "/common/api/new/game.json",
            new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { ["token"] = "token-a" })).Result.Content.ReadAsStringAsync().Result;
        string id = ((Dictionary<string, object>)MiniJSON.Json.Deserialize(registered))["game_user_id"].ToString();
        UserNetworkSaveData.GetInstance.SaveUserGameId(id);
        SaveDataManager.Instance.SaveHeart(1);
        SaveDataManager.Instance.SaveHighScores(5);
        Common.Cache.Players.Load();
        Common.Cache.Players.Experience = 990;
        Common.Cache.Players.Holder.Item01 = 1;   // taken into the play: score and coins twice, experience six times
        Common.Cache.Players.Holder.Item02 = 1;
        Common.Cache.Players.Holder.Item03 = 1;
        Common.Cache.Players.Holder.Item07 = 1;
        Common.Cache.Players.Save();
        Common.Cache.Game.Load();
        Common.Cache.Game.Coin = 100;
        Common.Cache.Game.Save();

        StartGame();
        host.Execute("wait 8");
        Assert.True(Scoring.Score >= 10);
        int hearts = Scoring.getHeart, coins = Scoring.Coin;
        PutItem(Item.Heart);
        Assert.Equal(hearts + 1, Scoring.getHeart);
        Put(Canvas.Barricade.CoinHangar, Player.transform.position, Canvas.Container.Item);
        Assert.Equal(coins + 1, Scoring.Coin);

        // the last hit is an enemy flying into the player: its kill (scored 0.2 s later) is in the score sent too
        MonsterScript enemy = Enemies().First();
        Shoot(Main.Health - enemy.Status.Attack);
        enemy.transform.position = Player.transform.position;
        Play(0.05f);
        Assert.Equal(GameStateScript.StateKind.GameOver, GameStateScript.State);
        host.Execute("wait 1.5");
        // the music stopped at the game over plays again when asked for
        AudioSource bgm = Common.Sound.bgmAudioSource;
        Assert.False(bgm.isPlaying);
        Assert.True(Common.Sound.playBGM(bgm.clip.name));
        Assert.True(bgm.isPlaying);
        Assert.Contains("[server] clear " + id + " -> {\"success\":\"clear\"}", log.ToString());
        Assert.Contains(ResultDataManager.GetInstances.GetRankingData(), p => p.game_user_id == id && p.score == Scoring.Score * 2);
        server.Stop();
        Image[] shown = host.Find("continue_window/hearts").GetComponentsInChildren<Image>(true);
        Assert.Equal(new[] { true, false, false, false, false }, shown.Select(h => h.enabled));
        host.Execute("tap continue_yes");
        Assert.Null(host.Find("continue_window"));
        Assert.Equal(0, PlayerPrefs.GetInt("InvaderHeart"));
        Assert.Equal(Main.HealthMax, Main.Health);
        Assert.Equal(GameStateScript.StateKind.GamePlay, GameStateScript.State);

        host.Execute("wait 1");
        Shoot(Main.Health);
        host.Execute("wait 1.5");
        Assert.Null(host.Find("continue_window"));
        int score = Scoring.Score * 2;
        Assert.Equal(score.ToString(), host.Find("result_score").GetComponent<Text>().text);
        Assert.Equal((Scoring.Coin * 2).ToString(), host.Find("result_coin").GetComponent<Text>().text);
        Assert.Equal(score, PlayerPrefs.GetInt("InvaderHighScores"));
        Assert.NotNull(host.Find("result_new_record"));
        Assert.Equal(Scoring.getHeart, PlayerPrefs.GetInt("InvaderStockHeart"));
        var game = new GameStatus();
        game.Load();
        Assert.Equal(100 + Scoring.Coin * 2, game.Coin);
        var player = new PlayerStatus();
        player.Load();
        Assert.Equal(990 + score * 6, player.Experience);
        Assert.Equal(1, player.Level);

        host.Execute("tap result_return");
        host.Execute("wait 1.5");
        player.Load();
        Assert.True(player.Level >= 2);
        Assert.False(player.IsGrowth());
        Assert.Equal(Common.Cache.Tables.Growth[player.Level - 1].Attack, player.Attack);
        Assert.Equal("Lv." + player.Level, host.Find("levelup_level").GetComponent<Text>().text);
        host.Execute("tap levelup_return");
        host.Execute("wait 1");
        Assert.Equal("UIMenu2", Application.loadedLevelName);
    }

    [Fact]
    public void ScenarioPassagesAreFoundByScenarioAndPassage()
    {
        DataManager data = new GameObject("data").AddComponent<DataManager>();
        data.Init();
        var rows = ((Entity_scenario)Resources.Load("Excel/scenario")).sheets[0].list;
        Assert.NotEmpty(rows);
        foreach (Entity_scenario.Param row in rows)
        {
            Entity_scenario.Param found = data.GetPassage(row.scenarioId, row.passageId);
            Assert.Equal((row.scenarioId, row.passageId), (found.scenarioId, found.passageId));
        }
        for (int s = 0; s < data.LstScenarioData.Length; s++) Assert.Equal(rows.Count(r => r.scenarioId == s), data.LstScenarioData[s].Count);
        Assert.Null(data.GetPassage(0, 99));
    }

    // ---- the rules of a play ----

    [Fact]
    public void WeaponItemsSwitchTheGunUntilItsShotsRunOutAndThreeCarriersAddTheOption()
    {
        StartGame();
        Play(3.5f, everyFrame: TakeDrops);
        var shots = new HashSet<FriendlyFire>();
        void Record()
        {
            TakeDrops();
            shots.UnionWith(In<FriendlyFire>(Canvas.Container.Ammo));
        }
        int Count(Weapon kind) => shots.Count(s => s.fireType == kind);
        void Pick(Item item, Weapon weapon, string sprite)
        {
            Assert.Equal(Weapon.Normal, Player.weaponState);
            PutItem(item);
            Assert.Equal(weapon, Player.weaponState);
            Assert.Equal(sprite, Player.PlayerImage.sprite.name);
            shots.Clear();
        }

        Pick(Item.Laser, Weapon.Laser, "ply_laser");
        Assert.True(Play(2f, () => Player.weaponState == Weapon.Normal, Record));
        Assert.Equal(1, Count(Weapon.Laser));
        Assert.Equal("ply_normal", Player.PlayerImage.sprite.name);

        Pick(Item.Bomb, Weapon.Bomb, "ply_bomb");
        Assert.True(Play(2f, () => Player.weaponState == Weapon.Normal, Record));
        Assert.Equal(1, Count(Weapon.Bomb));

        Pick(Item.ShotGun, Weapon.Shotgun, "ply_shotgun");
        Assert.True(Play(4f, () => Player.weaponState == Weapon.Normal, Record));
        Play(0.1f, everyFrame: Record);
        Assert.Equal(6, shots.OfType<ShotGun>().Count(s => s.Order == 0));
        Assert.Equal(12, shots.OfType<ShotGun>().Count(s => s.Order == 1));

        Pick(Item.Grenade, Weapon.Grenade, "ply_grenade");
        Assert.True(Play(4f, () => Player.weaponState == Weapon.Normal, Record));
        Assert.Equal(6, Count(Weapon.Grenade));

        Pick(Item.MachineGun, Weapon.MachineGun, "ply_machinegun");
        Play(1f, everyFrame: Record);
        float x = Player.transform.position.x;
        Assert.Equal(Count(Weapon.MachineGun), shots.Count(s => s.fireType == Weapon.MachineGun && Math.Abs(Math.Abs(s.transform.position.x - x) - 0.5f) < 0.01f));
        Assert.True(Count(Weapon.MachineGun) >= 6);
        foreach (Item cargo in new[] { Item.ShotGun, Item.Laser, Item.Grenade })
        {
            Assert.False(Player.Option.IsActive);
            PutItem(cargo);
            Assert.Equal(Weapon.MachineGun, Player.weaponState);
        }
        Assert.Equal(new[] { 1, 2, 3 }, Canvas.Carrier.Cargo);
        Assert.All(Canvas.Carrier.Carriers, c => Assert.True(c.activeSelf));
        Assert.True(Player.Option.IsActive);
        shots.Clear();
        Assert.True(Play(7f, () => Player.weaponState == Weapon.Normal, Record));
        Assert.Contains(shots, s => s.fireType == Weapon.MachineGun && Math.Abs(Math.Abs(s.transform.position.x - x) - 1.2f) < 0.3f);
        Assert.False(Player.Option.IsActive);
    }

    [Fact]
    public void SlowItemHalvesEnemiesAndFallingItemsForTenSeconds()
    {
        StartGame();
        host.Execute("wait 2.5");
        PutItem(Item.Slow);
        Assert.Equal(GameStateScript.StateKind.Slow, GameStateScript.State);
        Assert.True(GameStateScript.IsPlay());
        Assert.Equal("ply_slow", Player.PlayerImage.sprite.name);
        Assert.True(Shown(Canvas.Container.Effect, "eff_slow(Clone)"));
        Play(0.2f);
        MonsterScript[] moving = Enemies().Where(m => m.Control.State == MonsterScript.StateKind.WarmUp).ToArray();
        Assert.NotEmpty(moving);
        Assert.All(moving, m => Assert.Equal(m.Control.Direction * 0.5f, m.GetComponent<Rigidbody2D>().velocity));
        GameObject heart = Put(Canvas.Item.Hangar[(int)Item.Heart], new Vector3(5, 8, 0), Canvas.Container.Item);
        float y = heart.transform.position.y;
        Play(1f);
        Assert.InRange(y - heart.transform.position.y, 2.4f, 2.6f);   // half of the 5 a second it falls at normal speed

        Play(8.3f);
        Assert.Equal(GameStateScript.StateKind.Slow, GameStateScript.State);
        Play(0.6f);
        Assert.Equal(GameStateScript.StateKind.GamePlay, GameStateScript.State);
        Assert.False(Shown(Canvas.Container.Effect, "eff_slow(Clone)"));
        MonsterScript fast = Enemies().First(m => m.Control.State == MonsterScript.StateKind.Move || m.Control.State == MonsterScript.StateKind.WarmUp);
        Play(0.05f);
        Assert.Equal(fast.Control.Direction, fast.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void KillsInQuickSuccessionChainAndFillTheFeverThatShieldsThePlayer()
    {
        StartGame();
        host.Execute("wait 1.2");
        host.Execute("down 0 -7");
        host.Execute("drag 5.5 -7");   // out of the formation's way, so that only the kills below count
        host.Execute("up");
        Canvas.Monster.FeverMax = 2;
        Play(4.5f, everyFrame: TakeDrops);
        MonsterScript[] enemies = Enemies();
        Assert.True(enemies.Length >= 5);

        for (int i = 0; i < 5; i++)
        {
            enemies[i].HitAmmo(100000);
            Play(0.25f);
        }
        Assert.Equal(1, Scoring.Chain);
        Assert.True(Shown(Canvas.Container.Hud, "gui_chain_start"));
        Assert.Equal(0.5f, Main.FeverBar.transform.localScale.x, 3);
        Assert.False(GameStateScript.IsFever);
        Play(1f, everyFrame: TakeDrops);
        Assert.Contains(In<Coin>(Canvas.Container.Item), c => !(c is CoinB) && c.Score == 10);
        int last = 0;
        Assert.True(Play(5f, () => Canvas.HeadUp.Items.ChainResult != null, () => last = Scoring.Chain > 0 ? Scoring.Chain : last));
        Assert.Equal(last.ToString(), Canvas.HeadUp.Items.ChainResult.transform.Find("chain/number/text").GetComponent<tk2dTextMesh>().text);
        Assert.Equal(0, Scoring.Chain);

        Assert.True(Play(10f, () => GameStateScript.IsFever, () =>
        {
            MonsterScript next = Enemies().FirstOrDefault(m => m.transform.position.y < 12f);
            if (next != null && Time.frameCount % 15 == 0) next.HitAmmo(100000);
        }));
        Assert.Equal(0, Scoring.Fever);
        Assert.True(Player.Fever.activeSelf);
        Assert.True(Shown(Canvas.Container.Hud, "gui_fever"));
        int health = Main.Health;
        Shoot(50);
        Assert.InRange(Main.Health, health - 1, health);   // the time drain may take its 1
        Play(1f);
        Assert.NotEmpty(In<Missile>(Canvas.Container.Ammo));

        Play(8.5f);
        Assert.True(GameStateScript.IsFever);
        Play(0.6f);
        Assert.False(GameStateScript.IsFever);
        Assert.False(Player.Fever.activeSelf);
        Assert.False(Shown(Canvas.Container.Hud, "gui_fever"));
    }

    [Fact]
    public void TheScoreOfAKillGrowsWithTheHeightItDiesAt()
    {
        StartGame();
        Assert.True(Play(4f, () => Enemies().Length >= 3));
        MonsterScript[] enemies = Enemies();
        float[] heights = { -7f, 5f, 8f };   // height factors 0.5, 1.0 and 1.2 of the enemy's score 100
        for (int i = 0; i < 3; i++)
        {
            enemies[i].transform.position = new Vector3(enemies[i].transform.position.x, heights[i], 0);
            enemies[i].HitAmmo(100000);
        }
        var seen = new HashSet<ScoreBoard>();
        Play(0.3f, everyFrame: () => seen.UnionWith(In<ScoreBoard>(Canvas.Container.Score)));
        Assert.Equal(50 + 100 + 120, Scoring.Score);
        Assert.Equal("270", Main.Score.text);
        Play(1.5f, everyFrame: () => seen.UnionWith(In<ScoreBoard>(Canvas.Container.Score)));
        var boards = seen.Select(b => (b.name, b.Score)).ToList();
        Assert.Equal(3, boards.Count(b => b == ("score_board(Clone)", 100)));
        Assert.Contains(("score_board_down(Clone)", 50), boards);
        Assert.Contains(("score_board_up(Clone)", 120), boards);
        Assert.Equal(5, boards.Count);
    }

    [Fact]
    public void TheBossEndsTheStageAndTheNextStageBringsItsBackground()
    {
        StartGame();
        bool warned = false;
        MonsterScript boss = null;
        Assert.True(Play(25f, () => (boss = Enemies().FirstOrDefault(m => m.IsBoss)) != null,
            () => warned |= Shown(Canvas.Container.Hud, "gui_warning")));
        Assert.True(warned);
        Assert.Equal(0, Canvas.Monster.Stage);
        boss.HitAmmo(100000);
        Play(0.3f);
        Assert.Equal(1, Canvas.Monster.Stage);
        var before = new HashSet<MonsterScript>(Enemies());
        Play(2.5f);
        Transform stage = Canvas.Container.Stage.transform;
        Assert.Equal(new[] { "stage_bg_1", "stage_eff_1" }, Enumerable.Range(0, stage.childCount).Select(i => stage.GetChild(i).name));
        Assert.Same(Canvas.State.BackGround, stage.Find("stage_bg_1").gameObject);
        Assert.Contains(Enemies(), m => !before.Contains(m));
    }

    [Fact]
    public void HealthDrainsAndFallsOnHitsTheDangerNoticeShowsUnderAQuarterAndRepairMendsIt()
    {
        StartGame();
        Assert.True(Play(3f, () => Main.IsTimeCount));
        int health = Main.Health;
        Play(1.9f);
        Assert.Equal(health, Main.Health);
        Play(0.3f);
        Assert.Equal(health - 1, Main.Health);

        Shoot(Main.Health - 40);
        Assert.Equal(40, Main.Health);
        Assert.True(Player.IsHit());
        Assert.True(Player.Wedge.activeSelf);
        Assert.False(Shown(Canvas.Container.Hud, "gui_danger"));

        MonsterScript enemy = Enemies().First();
        enemy.transform.position = Player.transform.position;
        Play(0.05f);
        Assert.Equal(40 - enemy.Status.Attack, Main.Health);
        Assert.Equal(0, enemy.Status.Health);

        Shoot(Main.Health - 20);
        Assert.Equal(20, Main.Health);
        Assert.True(Shown(Canvas.Container.Hud, "gui_danger"));
        Assert.Equal(0.2f, Main.HealthBar.transform.localScale.x, 3);
        PutItem(Item.WallRecovery);
        Assert.Equal(25, Main.Health);
        Assert.Equal("ply_repair", Player.PlayerImage.sprite.name);
        AudioSource se = Common.Sound.seAudioSource;
        Assert.True(se.isPlaying && se.loop);   // the repair sound loops
        Assert.Equal("se_stg__itm_repair", se.clip.name);
        Play(0.05f);
        Assert.False(Shown(Canvas.Container.Hud, "gui_danger"));
        Play(1.1f);
        Assert.False(Player.IsHit());
        Assert.False(Player.Wedge.activeSelf);
        Assert.Equal(GameStateScript.StateKind.GamePlay, GameStateScript.State);
    }
}
