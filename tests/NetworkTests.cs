using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ServerStandIn;
using UnityEngine;
using Xunit;
using State = UIMenu.State;

// D2, D3, the network parts of M2-M8 and G3: the connections that the screens make, against the server stand-in.
[Collection("engine")]
public sealed class NetworkTests : IDisposable
{
    private readonly GameServerStandIn server = new GameServerStandIn();
    private readonly ConnectionManager connection;

    private static ResultDataManager Results => ResultDataManager.GetInstances;
    private static UserNetworkSaveData NetworkData => UserNetworkSaveData.GetInstance;

    public NetworkTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UIMenuController.Error = UIMenuController.ErrorKind.None;
        Common.Cache.FivetalkData = null;
        Common.Cache.ClearInvitedList();
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + server.Port);
        connection = new GameObject(Define.Name.ConnectionManager).AddComponent<ConnectionManager>();
    }

    public void Dispose()
    {
        server.Stop();
        Engine.Reset();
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

    // A screen change as UIMenuController makes it: the screen's parameter, then WaitingConnection for the next screen.
    // Returns the screen that follows (ERROR when the connection failed).
    private State Go(State next, Dictionary<string, string> parameter = null)
    {
        UIMenuController.menuCursor = next;
        connection.parameter = parameter;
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

    private static Dictionary<string, string> Parameter(string key, int index, string heartReason = null)
    {
        Dictionary<string, string> parameter = new Dictionary<string, string> { [key] = index.ToString() };
        if (heartReason != null)
        {
            parameter["heartReason"] = heartReason;
        }
        return parameter;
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

    // The game over's score (GameMainWindow.GameOver: SetConnection(GAME_CLEAR)), then home until the ranking holds it.
    // Returns the player's place in the list.
    private int SendScore(int score)
    {
        string id = NetworkData.GetGameUserId();
        Scoring.Score = score;
        connection.SetConnection(ConnectionManager.StateKind.GAME_CLEAR);
        int mine = -1;
        RunUntil(() =>
        {
            Assert.Equal(State.RANKING_MENU, Go(State.RANKING_MENU));
            mine = Results.GetRankingData().FindIndex(p => p.game_user_id == id && p.score == score);
            return mine >= 0;
        });
        return mine;
    }

    private static string[] MessageTypes() => Results.GetMessageListData().Select(m => m.type).ToArray();

    [Fact]
    public void LoginRegistersANewPlayerThenLogsInWithTheSavedId()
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
    }

    [Fact]
    public void HomeRankingHoldsTheFriendsAndTheMessageBox()
    {
        SignIn(NewToken());
        Assert.Equal(State.RANKING_MENU, Go(State.RANKING_MENU));

        List<PersonalData> ranking = Results.GetRankingData();
        Assert.Equal(new[] { "Player02", "Player03", "Player04" }, ranking.Select(p => p.five_talk_display_name));
        Assert.Equal(new[] { 39062, 12305, 7220 }, ranking.Select(p => p.score));
        Assert.Equal(new[] { 0, 1, 2 }, ranking.Select(p => p.id));
        Assert.Equal("Player03", Results.GetFiveTalkProfileById(ranking[1].game_user_id).display_name);
        Assert.EndsWith(ranking[1].five_talk_user_id + ".png", ranking[1].five_talk_image_url);
        Assert.Empty(Results.GetLastSendDate());
        // a new player's box: an advert, a request and a present, newest first
        Assert.Equal(new[] { "advertising", "request", "present" }, MessageTypes());
    }

    [Fact]
    public void HeartToARankedFriendIsRecordedForToday()
    {
        SignIn(NewToken());
        Go(State.RANKING_MENU);
        PersonalData friend = Results.GetRankingData()[1];

        Assert.Equal(State.RANKING_SENT, Go(State.RANKING_SENT, Parameter("gameUserId", 1)));
        Assert.Equal(DateClass.GetTodayDate(), Results.GetLastSendDate()[friend.five_talk_user_id]);

        // back home the date comes from the server's list of sent hearts, so the list shows the friend as done today
        Assert.Equal(State.RANKING_MENU, Go(State.RANKING_MENU));
        Assert.Equal(new[] { friend.five_talk_user_id }, Results.GetLastSendDate().Keys);
        Assert.Equal(DateClass.GetTodayDate(), Results.GetLastSendDate()[friend.five_talk_user_id]);
    }

    [Fact]
    public void HeartRequestLandsInTheFriendsBoxAndIsAnswered()
    {
        string friendToken = NewToken();
        string friendId = SignIn(friendToken);
        string token = NewToken();
        string id = SignIn(token);

        Assert.Equal(State.HEART_LIST, Go(State.HEART_LIST));
        string name = Results.GetFiveTalkUserData().display_name;
        int friend = Results.GetFiveTalkHeart().FindIndex(f => f.game_user_id == friendId);
        Assert.True(friend >= 0);
        Assert.Equal(State.HEART_SENT, Go(State.HEART_SENT, Parameter("gameUserId", friend)));

        // the friend's box holds the request, with the asker's name
        Assert.Equal(friendId, SignIn(friendToken));
        Assert.Equal(State.MESSAGEBOX, Go(State.MESSAGEBOX));
        int request = Results.GetMessageListData().FindIndex(m => m.type == "request" && Results.GetRequestList()[m.listId].game_user_id == id);
        Assert.True(request >= 0);
        Assert.Equal(name, Results.GetFiveTalkProfileById(id).display_name);

        // the friend answers with a heart: the request leaves the box, a present from the friend reaches the asker
        Assert.Equal(State.MESSAGEBOX_SENT, Go(State.MESSAGEBOX_SENT, Parameter("messageId", request)));
        Go(State.MESSAGEBOX);
        Assert.DoesNotContain(Results.GetRequestList().Values, r => r.game_user_id == id);
        SignIn(token);
        Go(State.MESSAGEBOX);
        Assert.Contains(Results.GetPresentList().Values, p => p.game_user_id == friendId);
    }

    [Fact]
    public void InvitationIsSentOnceThenRefusedAsAlreadyInvited()
    {
        SignIn(NewToken());
        Assert.Equal(State.INVITE_LIST, Go(State.INVITE_LIST));
        List<FivetalkDataMap.AddressMap> address = Common.Cache.FivetalkData.Address;
        int index = address.FindIndex(a => a.GameUserID == string.Empty);
        string target = address[index].FollowerFivetalkUserID;

        Common.Cache.Invite.UserID = target;    // as InvitationItem does on its button
        Assert.Equal(State.INVITE_SENT, Go(State.INVITE_SENT, Parameter("gameUserId", index)));
        Assert.Equal(target, Common.Cache.ReadInvitedList());
        Assert.Equal(UIMenuController.ErrorKind.None, UIMenuController.Error);

        // the invited list file is lost (a new install): the server refuses the second invitation
        Common.Cache.ClearInvitedList();
        Assert.Equal(State.ERROR, Go(State.INVITE_SENT, Parameter("gameUserId", index)));
        Assert.Equal(UIMenuController.ErrorKind.AlreadyInvited, UIMenuController.Error);
        Assert.Equal(target, Common.Cache.ReadInvitedList());
    }

    [Fact]
    public void MessageBoxHeartsGoToTheStockOneByOneAndAllAtOnce()
    {
        SignIn(NewToken());
        SaveDataManager.Instance.SaveHeart(5);
        SaveDataManager.Instance.SaveStockHeart(0);
        new GameObject("MenuUIManager").AddComponent<HeartController>();

        Go(State.MESSAGEBOX);
        Dictionary<string, string> parameter = Parameter("messageId", Array.IndexOf(MessageTypes(), "present"), "Present");
        Assert.Equal(State.MESSAGEBOX_HEART_CONF, Go(State.MESSAGEBOX_HEART_CONF, parameter));
        Assert.Equal("1", parameter["changeHeart"]);
        Assert.Equal(1, SaveDataManager.Instance.GetStockHeart());

        Go(State.MESSAGEBOX);
        Assert.Equal(new[] { "advertising", "request" }, MessageTypes());
        Assert.Equal(State.MESSAGEBOX_ALL_CONF, Go(State.MESSAGEBOX_ALL_CONF, new Dictionary<string, string> { ["heartReason"] = "All" }));
        Assert.Equal(1 + 3, SaveDataManager.Instance.GetStockHeart());
        Assert.Equal(5, SaveDataManager.Instance.GetHeart());

        // a request stays until it is answered
        Go(State.MESSAGEBOX);
        Assert.Equal(new[] { "request" }, MessageTypes());
    }

    [Fact]
    public void GameOverScoreShowsInTheRanking()
    {
        SignIn(NewToken());
        Assert.Equal(1, SendScore(20000));
        Assert.Equal(new[] { 39062, 20000, 12305, 7220 }, Results.GetRankingData().Select(p => p.score));
        Assert.False(string.IsNullOrEmpty(Results.GetRankingData()[1].five_talk_display_name));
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
    public void NoServerLeadsToTheErrorScreen()
    {
        NetworkData.SaveUserToken(NewToken());
        server.Stop();
        Assert.Equal(State.ERROR, Go(State.LOGIN));
        Assert.Equal(string.Empty, NetworkData.GetGameUserId());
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

    [Fact]
    public void MissingGameUserIdIsRefusedByValidation()
    {
        Assert.Equal(State.ERROR, Go(State.RANKING_MENU));

        NetTest net = new GameObject("NetTest").AddComponent<NetTest>();
        LoginDataMap login = null;
        net.Login(string.Empty, 0, 0, 0, map => login = map);
        RunUntil(() => login != null);
        Assert.True(login.IsExist());
        Assert.Equal(LoginDataMap.ErrorMap.Reason.ValidationError, login.Error.Result);
    }
}
