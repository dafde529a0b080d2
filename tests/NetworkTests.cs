using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ServerStandIn;
using UnityEngine;
using Xunit;
using State = UIMenu.State;

// The connections the screens make (login, ranking, scores) and NetTest's requests, against the server stand-in:
// what the data maps read from the answers.
[Collection("engine")]
public sealed class NetworkTests : IDisposable
{
    private GameServerStandIn server;
    private readonly ConnectionManager connection;

    private static ResultDataManager Results => ResultDataManager.GetInstances;
    private static UserNetworkSaveData NetworkData => UserNetworkSaveData.GetInstance;

    public NetworkTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        StartServer(new GameServerStandIn());
        connection = new GameObject(Define.Name.ConnectionManager).AddComponent<ConnectionManager>();
    }

    public void Dispose()
    {
        server.Stop();
        Engine.Reset();
    }

    // Starts a server stand-in (stopping the one before) and points the game at it.
    private void StartServer(GameServerStandIn next)
    {
        server?.Stop();
        server = next;
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + server.Port);
    }

    // Runs frames of the real time that passed until done() holds (10 s at most).
    private static void RunUntil(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
            Thread.Sleep(2);
            double now = clock.Elapsed.TotalSeconds;
            Engine.Frame((float)(now - last));
            last = now;
        }
    }

    // A screen change as UIMenuController makes it: WaitingConnection for the next screen.
    // Returns the screen that follows (ERROR when the connection failed).
    private State Go(State next)
    {
        UIMenuController.menuCursor = next;
        bool done = false;
        connection.StartCoroutine(Wait(connection.WaitingConnection(), () => done = true));
        RunUntil(() => done);
        return UIMenuController.menuCursor;
    }

    private IEnumerator Wait(IEnumerator routine, Action done)
    {
        yield return connection.StartCoroutine(routine);
        done();
    }

    // The Fivetalk sign-in leaves a token and no game user id, then LOGIN. Returns the game user id.
    private string SignIn(string token)
    {
        NetworkData.SaveUserToken(token);
        NetworkData.SaveUserGameId(string.Empty);
        Assert.Equal(State.LOGIN, Go(State.LOGIN));
        return NetworkData.GetGameUserId();
    }

    private static string NewToken() => "token-" + Guid.NewGuid().ToString("N");

    // The game over's score (GameMainWindow.GameOver: SetConnection(GAME_CLEAR)), which brings the ranking back with it.
    // Returns the player's place in the list.
    private int SendScore(int score)
    {
        string id = NetworkData.GetGameUserId();
        Scoring.Score = score;
        connection.SetConnection(ConnectionManager.StateKind.GAME_CLEAR);
        int mine = -1;
        RunUntil(() => Results.GetRankingData() != null && (mine = Results.GetRankingData().FindIndex(p => p.game_user_id == id && p.score == score)) >= 0);
        return mine;
    }

    private static string[] MessageTypes() => Results.GetMessageListData().Select(m => m.type).ToArray();

    [Fact]
    public void LoginRegistersANewPlayerThenLogsInWithTheSavedIdAlsoAfterTheServerRestarts()
    {
        string token = NewToken();
        string id = SignIn(token);
        Assert.True(id.Length > UIMenuController.CheckLength);
        Assert.Equal(token, NetworkData.GetUserToken());

        Assert.Equal(State.LOGIN, Go(State.LOGIN));
        Assert.Equal(id, NetworkData.GetGameUserId());

        // an id the server does not know: registered again, the server knows the player by the token
        NetworkData.SaveUserGameId("20990101000000unknown1");
        Assert.Equal(State.LOGIN, Go(State.LOGIN));
        Assert.Equal(id, NetworkData.GetGameUserId());

        // a server that keeps its state in a file, started again on it: the same player logs in, with the score made before
        string state = Path.Combine(TestEnvironment.DataPath, "server-" + Guid.NewGuid().ToString("N") + ".json");
        StartServer(new GameServerStandIn(state));
        id = SignIn(token);
        SendScore(20000);
        StartServer(new GameServerStandIn(state));
        Assert.Equal(State.LOGIN, Go(State.LOGIN));
        Assert.Equal(id, NetworkData.GetGameUserId());
        Assert.Equal(State.RANKING_MENU, Go(State.RANKING_MENU));
        Assert.Contains(Results.GetRankingData(), p => p.game_user_id == id && p.score == 20000);
    }

    [Fact]
    public void OwnEntryOutOfTheTopThirtyComesLast()
    {
        for (int i = 0; i < 27; i++)
        {
            SignIn(NewToken());
            SendScore(50000 + i);
        }
        SignIn(NewToken());
        Assert.Equal(30, SendScore(100));
        Assert.Equal(31, Results.GetRankingData().Count);
        Assert.Equal(30, Results.GetRankingData()[30].id);
    }

    [Fact]
    public void NetTestMakesItsThreeRequests()
    {
        string id = SignIn(NewToken());
        NetTest net = new GameObject("NetTest").AddComponent<NetTest>();
        LoginDataMap login = null;
        RankingDataMap ranking = null;
        FivetalkDataMap fivetalk = null;
        net.Login(id, 0, 100, 5, map => login = map);
        net.Ranking(id, map => ranking = map);
        net.Fivetalk(id, map => fivetalk = map);
        RunUntil(() => login != null && ranking != null && fivetalk != null);

        Assert.Equal("login", login.Success);
        Assert.Null(login.Error);

        Assert.Null(ranking.Error);
        Assert.Null(ranking.MyRankingScore);
        Assert.Equal(new[] { 39062, 12305, 7220 }, ranking.Rankings.Select(r => r.Score));

        Assert.Null(fivetalk.Error);
        Assert.False(string.IsNullOrEmpty(fivetalk.User.DisplayName));
        FivetalkDataMap.AddressMap top = fivetalk.Address.Single(a => a.FollowerFivetalkUserID == ranking.Rankings[0].FivetalkUserID);
        Assert.Equal(ranking.Rankings[0].GameUserID, top.GameUserID);
        Assert.Contains(fivetalk.Address, a => a.GameUserID == string.Empty);
    }

    [Fact]
    public void GuestIsNoFivetalkUser()
    {
        Assert.Equal(State.LOGIN, Go(State.LOGIN));
        Assert.NotEqual(string.Empty, NetworkData.GetGameUserId());
        Assert.Equal(string.Empty, NetworkData.GetUserToken());

        // "not five talk user": the home goes on without a ranking (the list then shows the player alone)
        Assert.Equal(State.RANKING_MENU, Go(State.RANKING_MENU));
        Assert.Null(Results.GetRankingData());
        Assert.Equal(new[] { "advertising" }, MessageTypes());

        // but the friends list needs Fivetalk
        Assert.Equal(State.ERROR, Go(State.HEART_LIST));
    }
}
