using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ServerStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = UIMenu.State;

// The menu scene "UIMenu2" as a player uses it (HostConsole with the server stand-in running, taps on the buttons
// each screen adds): the screen that follows (UIMenuController.menuCursor, objects shown) and what was saved or sent (the
// saves; the server's "[server] ACTION GAME_USER_ID -> ANSWER" lines). Each test is a fresh install in its own folder.
[Collection("engine")]
public sealed class MenuTests : IDisposable
{
    private const string Header = "UI__newhdr(Clone)/";

    private readonly string home = Path.Combine(TestEnvironment.DataPath, "menu-" + Guid.NewGuid().ToString("N"));
    private readonly GameServerStandIn server = new GameServerStandIn();
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();
    private readonly HostConsole host;
    private int seen;

    private static State Screen => UIMenuController.menuCursor;
    private static SaveDataManager Save => SaveDataManager.Instance;
    private static UserNetworkSaveData NetworkData => UserNetworkSaveData.GetInstance;
    private static bool Banner => Common.Advert.isShowBanner;

    public MenuTests()
    {
        TestEnvironment.UseDataFolder(home);
        UIMenuController.Error = UIMenuController.ErrorKind.None;
        UIMenuController.menuStatus = UIMenu.Status.Normal;
        Common.Cache.FivetalkData = null;
        Common.Cache.SelectedStage = 0;
        StartServer();
        TextWriter output = TextWriter.Synchronized(log);
        Console.SetOut(output);
        host = new HostConsole(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        server.Stop();
        TestEnvironment.UseDataFolder(TestEnvironment.DataPath);
        // an exception in a callback is only logged, and so is a tap the host could not make: either fails the test
        Assert.DoesNotContain("[exception]", log.ToString());
        Assert.DoesNotContain("[host]", log.ToString());
    }

    // ---- helpers ----

    private void StartServer()
    {
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + server.Port);
    }

    // Taps a shown object (the newest of that name or path end) and lets the screen change run; returns the screen then.
    private State Tap(string name, float wait = 3f)
    {
        Assert.True(host.Find(name) != null, name + " is not shown on " + Screen);
        host.Execute("tap " + name);
        Wait(wait);
        return Screen;
    }

    private void Wait(float seconds)
    {
        if (seconds > 0f) host.Execute("wait " + seconds.ToString(CultureInfo.InvariantCulture));
    }

    // The app goes to the background (the Fivetalk sign-in, or time passing) and comes back.
    private void Background(Action meanwhile = null)
    {
        host.Execute("pause");
        meanwhile?.Invoke();
        host.Execute("resume");
    }

    private bool Shown(string name) => host.Find(name) != null;

    // What the run printed since the last call.
    private string Printed()
    {
        string all = log.ToString();
        string news = all.Substring(seen);
        seen = all.Length;
        return news;
    }

    private string TextOf(string name)
    {
        GameObject g = host.Find(name);
        Assert.True(g != null, name + " is not shown");
        Text text = g.GetComponent<Text>();
        return text != null ? text.text : g.GetComponent<TextMesh>().text;
    }

    // A list entry (ranking, friends, invitations, messages) by its touch child's name, e.g. rank_1.
    private Transform Entry(string item)
    {
        Assert.True(Shown(item), item + " is not shown on " + Screen);
        return host.Find(item).transform.parent;
    }

    private static string NameOf(Transform entry) => entry.Find("name").GetComponent<TextMesh>().text;

    // The number a digit view shows (MenuNumbering: PREFIX0 holds the ones, as sprite Atlas_num_0_D).
    private static int NumberOf(Transform view, string prefix)
    {
        int number = 0;
        int scale = 1;
        for (int i = 0; view.Find(prefix + i) != null; i++, scale *= 10)
        {
            SpriteRenderer digit = view.Find(prefix + i).GetComponent<SpriteRenderer>();
            if (digit.enabled && digit.sprite != null) number += scale * (digit.sprite.name.Last() - '0');
        }
        return number;
    }

    private string SpriteOf(string name) => host.Find(name).GetComponent<SpriteRenderer>().sprite.name;

    private int HeartsShown() => Enumerable.Range(1, 5).Count(i => host.Find(Header + "heart/h" + i).GetComponent<Image>().enabled);

    private AudioSource Bgm => host.Find("SoundManager/bgm").GetComponent<AudioSource>();

    // Coins earned in earlier plays (a new player has none).
    private static void SaveCoins(int coins)
    {
        var game = new GameStatus();
        game.Coin = coins;
        game.Save();
    }

    // A new player as a guest: the guest button, the warning's yes, the terms' yes; lands on the home ranking.
    private void StartAsGuest()
    {
        host.Start();
        Tap("btn_1", 0f);
        Tap("btn_yes");
        Assert.Equal(State.RANKING_MENU, Tap("btn_0"));
    }

    // A new player with Fivetalk: login, the terms' yes (the sign-in opens), back in the app with the token; lands home.
    private string StartWithFivetalk()
    {
        host.Start();
        Tap("btn_0");
        Tap("btn_0", 0f);
        Background();
        Wait(3f);
        Assert.Equal(State.RANKING_MENU, Screen);
        Printed();
        return NetworkData.GetGameUserId();
    }

    // ---- title, guest, terms, errors ----

    [Fact]
    public void GuestIsWarnedAndAcceptsTheTermsOnceThenAFailedConnectionLeadsBackToTheTitle()
    {
        host.Start();
        Assert.Equal(State.TITLE_MENU, Screen);
        Assert.True(Shown("UI__title_0(Clone)"));
        Assert.True(Banner);

        // the warning: no keeps the title, yes leads to the terms (no banner there)
        Tap("btn_1", 0f);
        Assert.True(Shown("Dialog_select(Clone)"));
        Tap("btn_no", 0f);
        Assert.False(Shown("Dialog_select(Clone)"));
        Tap("btn_1", 0f);
        Assert.Equal(State.CONDITION_OF_USE, Tap("btn_yes"));
        Assert.Contains("利用規約", TextOf("UI__5_policy(Clone)"));
        Assert.False(Banner);

        // terms refused: back to the title with nothing agreed, so the guest button warns again
        Assert.Equal(State.TITLE_MENU, Tap("btn_1"));
        Assert.False(NetworkData.GetGuestAgreementFlag());
        Tap("btn_1", 0f);
        Assert.True(Shown("Dialog_select(Clone)"));
        Tap("btn_yes");
        Printed();

        // terms accepted: LOGIN registers the guest, then the home ranking with its music and banner
        Assert.Equal(State.RANKING_MENU, Tap("btn_0"));
        Assert.True(NetworkData.GetGuestAgreementFlag());
        Assert.True(LoginController.GetInstances().isGuest());
        Assert.Equal(string.Empty, NetworkData.GetUserToken());
        string id = NetworkData.GetGameUserId();
        Assert.True(id.Length > UIMenuController.CheckLength);
        string printed = Printed();
        Assert.Contains("[server] new  -> {\"game_user_id\":\"" + id + "\",\"token\":\"\"}", printed);
        Assert.Contains("[sound] quasano_BGM_menu", printed);
        Assert.True(Shown("UI__1_0(Clone)"));
        Assert.True(Banner);

        // no server: the message box's connection fails, the error screen leads back to the title
        server.Stop();
        Assert.Equal(State.ERROR, Tap("btn_4"));
        Assert.Equal("通信エラー", TextOf("UI__E_x(Clone)/txt"));
        Assert.Equal(State.TITLE_MENU, Tap("btn"));

        // the terms were agreed: the guest button goes straight to LOGIN, as the same player
        StartServer();
        Tap("btn_1", 0f);
        Assert.False(Shown("Dialog_select(Clone)"));
        Wait(3f);
        Assert.Equal(State.RANKING_MENU, Screen);
        Assert.Equal(id, NetworkData.GetGameUserId());
    }

    // ---- a registered player's title, the recommend ad, the back key ----

    [Fact]
    public void RegisteredPlayerLogsInFromTheirTitleWithTheRecommendAdAndTheBackKeyQuits()
    {
        // a player who logged in once starts the app again: their own title, not the home
        string id = StartWithFivetalk();
        host.Quit();
        TestEnvironment.Restart(home);
        host.Start();
        Assert.Equal(State.TITLE_MENU, Screen);
        Assert.True(Shown("UI__title_1(Clone)"));
        Printed();

        Assert.Equal(State.TITLE_MENU, Tap("Root/btn_2", 0f));
        Assert.Contains("[ad] interstitial", Printed());
        Assert.Equal(State.RANKING_MENU, Tap("Root/btn_0"));
        Assert.Contains("[server] login " + id + " -> {\"success\":\"login\"}", Printed());
        Assert.Equal(id, NetworkData.GetGameUserId());
        Assert.True(LoginController.GetInstances().IsLogin());
        Assert.Equal("Player02", NameOf(Entry("rank_1")));

        // the game-clear ad goes on to what the caller asks for next
        bool next = false;
        Common.Advert.ShowGameClear(() => next = true);
        Assert.True(next);
        Assert.Contains("[ad] interstitial", Printed());

        host.Execute("key escape");
        Assert.Contains("[ad] interstitial finish", Printed());
        Assert.True(Engine.QuitRequested);
    }

    // ---- Fivetalk sign-in and the home ranking ----

    [Fact]
    public void FivetalkSignInSavesTheTokenOnResumeAndTheHomeRankingShowsTheFriends()
    {
        host.Start();
        // a sign-in the player backs out of gives no token: back to the title
        Environment.SetEnvironmentVariable("FIVETALK_SIGNIN", "cancel");
        Assert.Equal(State.CONDITION_OF_USE, Tap("btn_0"));
        Tap("btn_0", 0f);
        Background();
        Environment.SetEnvironmentVariable("FIVETALK_SIGNIN", null);
        Wait(3f);
        Assert.Equal(State.TITLE_MENU, Screen);
        Assert.Equal(string.Empty, NetworkData.GetUserToken());

        Assert.Equal(State.CONDITION_OF_USE, Tap("btn_0"));
        Printed();
        Tap("btn_0", 0f);
        Assert.Contains("[fivetalk] login", Printed());
        Assert.Equal(UIMenu.Status.FiveTalkWaitingToken, UIMenuController.menuStatus);
        Background();
        Assert.Equal(FiveTalkAndroidAPI.GetTokenData(), NetworkData.GetUserToken());
        Assert.True(LoginController.GetInstances().IsLogin());
        Wait(3f);
        Assert.Equal(State.RANKING_MENU, Screen);
        Assert.True(NetworkData.GetGameUserId().Length > UIMenuController.CheckLength);

        // this week's friends with place, name, score and the icon loaded from the server; the message count
        string[] names = { "Player02", "Player03", "Player04" };
        int[] scores = { 39062, 12305, 7220 };
        for (int i = 0; i < names.Length; i++)
        {
            Transform entry = Entry("rank_" + (i + 1));
            Assert.Equal(names[i], NameOf(entry));
            Assert.Equal(i + 1, NumberOf(entry.Find("num"), "num"));
            Assert.Equal(scores[i], NumberOf(entry.Find("score"), "score"));
            Assert.NotEqual("ui_1__thum", entry.Find("thum").GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(entry.Find("heart").gameObject.activeSelf);
        }
        Assert.False(Shown("rank_4"));
        Assert.Equal(3, NumberOf(host.Find("UI__1_0_mail(Clone)").transform, "num"));

        // a shorter number on the same digits leaves none of the longer one
        Transform score = Entry("rank_1").Find("score");
        MenuNumbering.ShowNumber(score.gameObject, 7);
        Assert.Equal(7, NumberOf(score, "score"));
    }

    [Fact]
    public void GuestSocialButtonLeadsToTheFivetalkErrorWhoseLoginMakesAFivetalkPlayer()
    {
        StartAsGuest();
        Assert.Equal(State.FIVE_TALK_ERROR, Tap("btn_3"));
        Assert.True(Shown("UI__E_0(Clone)"));
        Assert.Equal(State.RANKING_MENU, Tap("btn"));

        Assert.Equal(State.FIVE_TALK_ERROR, Tap("btn_3"));
        Tap("btn_1", 0f);
        Background();
        Wait(3f);
        Assert.Equal(State.RANKING_MENU, Screen);
        Assert.True(LoginController.GetInstances().IsLogin());
        Assert.Equal(FiveTalkAndroidAPI.GetTokenData(), NetworkData.GetUserToken());
        Assert.Equal("Player02", NameOf(Entry("rank_1")));
        Assert.Equal(State.INVITE_LIST, Tap("btn_3"));
    }

    // ---- hearts to and from friends ----

    [Fact]
    public void HeartToARankedFriendIsConfirmedSentAndNotOfferedAgainToday()
    {
        string id = StartWithFivetalk();
        Assert.Equal(State.RANKING_SEND, Tap("rank_1"));
        Assert.True(Shown("UI__1_1(Clone)"));
        Assert.Equal(State.RANKING_SENT, Tap("btn"));
        Assert.Contains("[server] present " + id + " -> {\"success\":\"present\"}", Printed());
        Assert.Equal(State.RANKING_MENU, Tap("btn"));

        Assert.False(Entry("rank_1").Find("heart").gameObject.activeSelf);
        Assert.True(Entry("rank_2").Find("heart").gameObject.activeSelf);
        Assert.Equal(State.RANKING_MENU, Tap("rank_1"));
        Assert.DoesNotContain("[server] present", Printed());
    }

    [Fact]
    public void HeartSelectionOpensTheOfferWallOrAsksAFriend()
    {
        string id = StartWithFivetalk();
        Assert.Equal(State.HEART_SELECTION, Tap("btn_2"));
        Assert.Equal(State.HEART_SELECTION, Tap("btn_1", 0f));
        Assert.Contains("[ad] offers", Printed());
        // the offer wall's own pause and resume are not a session's, the ones after it are again
        Background();
        Assert.DoesNotContain("[tapjoy]", Printed());
        Background();
        Assert.Contains("[tapjoy] app pause", Printed());

        Assert.Equal(State.HEART_LIST, Tap("btn_0"));
        Assert.Equal(new[] { "Player02", "Player03", "Player04" }, new[] { "heart_1", "heart_2", "heart_3" }.Select(h => NameOf(Entry(h))));
        Assert.Equal(State.HEART_SEND, Tap("heart_2"));
        Assert.Equal("Player03", TextOf("UI__2_1(Clone)/UI__2_name_base(Clone)/name"));
        Assert.Equal(State.HEART_SENT, Tap("btn"));
        Assert.Contains("[server] request " + id + " -> {\"success\":\"request\"}", Printed());
        Assert.Equal(State.HEART_LIST, Tap("btn"));
        Assert.Equal(State.HEART_SELECTION, Tap("back"));
        Assert.Equal(State.RANKING_MENU, Tap("back"));
    }

    // ---- invitations and the message box ----

    [Fact]
    public void InvitationIsListedRewardedAndRefusedTheSecondTime()
    {
        StartWithFivetalk();
        Assert.Equal(State.INVITE_LIST, Tap("btn_3"));
        Assert.Equal(new[] { "Player05", "Player06", "Player07" }, new[] { "invite_4", "invite_5", "invite_6" }.Select(h => NameOf(Entry(h))));
        Assert.Equal(State.INVITE_SEND, Tap("invite_4"));
        Assert.Equal("Player05", TextOf("UI__3_1(Clone)/UI__3_name_base(Clone)/name"));
        Assert.Equal(State.INVITE_SENT, Tap("btn"));
        Assert.Equal("user.sample05", Common.Cache.ReadInvitedList());

        // the reward waits in the message box, newest first; received alone, then the rest all at once (the request stays)
        Assert.Equal(State.MESSAGEBOX, Tap("btn"));
        Assert.Equal(State.MESSAGEBOX_INVITATION, Tap("message_1"));
        Assert.Equal(State.MESSAGEBOX_INVITATION_CONF, Tap("btn"));
        Assert.Equal(1, Save.GetStockHeart());
        Assert.Equal(State.MESSAGEBOX, Tap("btn"));
        Assert.Equal(State.MESSAGEBOX_ALL, Tap("btn"));
        Assert.Equal(State.MESSAGEBOX_ALL_CONF, Tap("btn"));
        Assert.Equal(1 + 3 + 1, Save.GetStockHeart());
        Assert.Equal("+5", TextOf(Header + "time"));
        Assert.Equal(State.MESSAGEBOX, Tap("btn"));
        Assert.Equal("Player03", NameOf(Entry("message_1")));
        Assert.False(Shown("message_2"));
        Assert.Equal(State.RANKING_MENU, Tap("back"));

        // the invited friend has left the list
        Assert.Equal(State.INVITE_LIST, Tap("btn_3"));
        Assert.False(Shown("invite_4"));
        Assert.True(Shown("invite_5"));
        Assert.Equal(State.RANKING_MENU, Tap("back"));

        // the list file is lost (a new install): the friend is offered again, and the server refuses the second invitation
        Common.Cache.ClearInvitedList();
        Assert.Equal(State.INVITE_LIST, Tap("btn_3"));
        Assert.Equal(State.INVITE_SEND, Tap("invite_4"));
        Assert.Equal(State.ERROR, Tap("btn"));
        Assert.Equal("招待済みです", TextOf("UI__E_x(Clone)/already"));
        Assert.False(Shown("UI__E_x(Clone)/txt"));
        Assert.Equal(State.INVITE_LIST, Tap("btn"));
    }

    [Fact]
    public void MessageBoxAnswersARequestAndItsHeartsFillUpToFiveThenTheStock()
    {
        Save.SaveHeart(3);
        Save.SaveRecoveryTime(DateTime.Now.AddMinutes(10).ToString());
        string id = StartWithFivetalk();
        Assert.Equal(3, HeartsShown());

        // newest first: the advert, a request from Player03, a present from Player02
        Assert.Equal(State.MESSAGEBOX, Tap("btn_4"));
        Assert.Equal("Player03", NameOf(Entry("message_2")));
        Assert.Equal("Player02", NameOf(Entry("message_3")));
        Assert.Null(Entry("message_1").Find("name"));

        Assert.Equal(State.MESSAGEBOX_SEND, Tap("message_2"));
        Assert.Equal("Player03", TextOf("UI__4_A1(Clone)/UI__4_name_base_0(Clone)/name"));
        Assert.Equal(State.MESSAGEBOX_SENT, Tap("btn"));
        Assert.Contains("[server] present " + id + " -> {\"success\":\"present\"}", Printed());
        Assert.Equal(State.MESSAGEBOX, Tap("btn"));
        Assert.False(Shown("message_3"));

        // one present: a heart more
        Assert.Equal(State.MESSAGEBOX_HEART, Tap("message_2"));
        Assert.Equal("Player02", TextOf("UI__4_B1(Clone)/UI__4_name_base_1(Clone)/name"));
        Assert.Equal(State.MESSAGEBOX_HEART_CONF, Tap("btn"));
        Assert.Equal(State.MESSAGEBOX, Tap("btn"));
        Assert.Equal(4, Save.GetHeart());
        Assert.Equal(4, HeartsShown());

        // the advert's three: five hearts and two in the stock
        Assert.Equal(State.MESSAGEBOX_ADVERT, Tap("message_1"));
        Assert.Equal(3, NumberOf(host.Find("UI__4_E1(Clone)/Point").transform, "Point"));
        Assert.Equal(State.MESSAGEBOX_ADVERT_CONF, Tap("btn"));
        Assert.Equal(State.MESSAGEBOX, Tap("btn"));
        Assert.False(Shown("message_1"));
        Assert.Equal(5, Save.GetHeart());
        Assert.Equal(2, Save.GetStockHeart());
        Assert.Equal(5, HeartsShown());
        Assert.Equal("+2", TextOf(Header + "time"));
        Assert.Equal(State.RANKING_MENU, Tap("back"));
    }

    // ---- settings, pages, sound ----

    [Fact]
    public void SettingsPagesShowTheirTextsAndHowToPlayPagesGoForwardAndBack()
    {
        StartAsGuest();
        Assert.Equal(State.SETTING, Tap("btn_5"));
        Assert.True(Banner);

        Assert.Equal(State.HOW_TO_PLAY, Tap("btn_0"));
        Assert.Equal("遊び方 1/4", TextOf("txt"));
        Assert.False(Banner);
        Assert.Equal(State.HOW_TO_PLAY_2, Tap("btn_0"));
        Assert.Equal(State.HOW_TO_PLAY, Tap("btn_1"));
        Assert.Equal(State.HOW_TO_PLAY_2, Tap("btn_0"));
        Assert.Equal(State.HOW_TO_PLAY_3, Tap("btn_0"));
        Assert.Equal(State.HOW_TO_PLAY_4, Tap("btn_0"));
        Assert.Equal("遊び方 4/4", TextOf("txt"));
        Assert.Equal(State.SETTING, Tap("btn_0"));
        Assert.True(Banner);

        Assert.Equal(State.AGREEMENT, Tap("btn_1"));
        Assert.Contains("利用規約", TextOf("UI__5_policy(Clone)"));
        Assert.Equal(State.SETTING, Tap("btn_0"));
        Assert.False(Shown("UI__5_policy(Clone)"));
        Assert.Equal(State.PRIVACY, Tap("btn_2"));
        Assert.Contains("プライバシーポリシー", TextOf("UI__7_privacy(Clone)"));
        Assert.Equal(State.SETTING, Tap("btn_0"));
        Assert.Equal(State.TOKUTEI, Tap("btn_3"));
        Assert.Contains("特定商取引法", TextOf("UI__12_tokutei(Clone)"));
        Assert.False(Banner);
        Assert.Equal(State.SETTING, Tap("btn_0"));
        Assert.Equal(State.RANKING_MENU, Tap("back"));
    }

    [Fact]
    public void SoundSwitchesAreSavedAppliedAndKeptAcrossARestart()
    {
        StartAsGuest();
        Assert.Equal("quasano_BGM_menu", Bgm.clip.name);
        Assert.True(Bgm.isPlaying);
        Assert.Equal(0.8f, Bgm.volume);
        Printed();
        Assert.Equal(State.SETTING, Tap("btn_5"));
        Assert.Contains("[sound] se_menu__btn_0", Printed());
        Assert.Equal("ui_5__swich_on", SpriteOf("swich_bgm"));

        Tap("swich_bgm", 0f);
        Tap("swich_se", 0f);
        Assert.Equal(0f, Bgm.volume);
        Assert.Equal(1, Save.GetBgmSetting());
        Assert.Equal(1, Save.GetSeSetting());
        Assert.Equal("ui_5__swich_off", SpriteOf("swich_bgm"));
        Assert.Equal("ui_5__swich_off", SpriteOf("swich_se"));
        Printed();
        Assert.Equal(State.RANKING_MENU, Tap("back"));
        Assert.DoesNotContain("[sound] se_", Printed());

        // the next start, through the title's guest button: the menu music is silent, no button sounds, the switches show
        // off; music on again
        host.Quit();
        TestEnvironment.Restart(home);
        host.Start();
        Assert.Equal(State.TITLE_MENU, Screen);
        Assert.Equal(State.RANKING_MENU, Tap("btn_1"));
        Assert.Equal("quasano_BGM_menu", Bgm.clip.name);
        Assert.Equal(0f, Bgm.volume);
        Assert.Equal(State.SETTING, Tap("btn_5"));
        Assert.DoesNotContain("[sound] se_", Printed());
        Assert.Equal("ui_5__swich_off", SpriteOf("swich_bgm"));
        Assert.Equal("ui_5__swich_off", SpriteOf("swich_se"));
        Tap("swich_bgm", 0f);
        Assert.Equal(0.8f, Bgm.volume);
        Assert.Equal(0, Save.GetBgmSetting());
    }

    // ---- item select, tutorial, start; no heart ----

    [Fact]
    public void ItemsAreBoughtAndRefundedAndTheFirstStartGoesThroughTheTutorialToTheGame()
    {
        SaveCoins(5000);
        StartAsGuest();
        Assert.Equal(State.ITEMSELECT_DIALOG, Tap("btn_stg"));
        Assert.True(Shown("UI__ItemSelect(Clone)"));
        int coins = Common.Cache.Game.Coin;

        const string item = "3101_btn_itme_01/toggle_item(Clone)";
        Tap(item, 0f);
        Assert.True(host.Find(item).GetComponent<Toggle>().isOn);
        Assert.Equal(coins - 1000, Common.Cache.Game.Coin);
        Assert.Equal((coins - 1000).ToString("#,0"), TextOf(Header + "coin"));
        Assert.Equal("獲得経験値が2倍になる", TextOf("3000_iten_text"));
        Tap(item, 0f);
        Assert.Equal(coins, Common.Cache.Game.Coin);
        Tap(item, 0f);
        Printed();

        // the shop view puts back what was selected before it opens (no purchase completes)
        Tap("4203_btn_shop", 0f);
        Assert.Contains("[appc] purchase view", Printed());
        Assert.Equal(coins, Common.Cache.Game.Coin);
        Assert.False(host.Find(item).GetComponent<Toggle>().isOn);
        Tap(item, 0f);

        // the first start: the tutorial (no banner), with the item in the player's holder
        Assert.Equal(State.TUTORIAL_1, Tap("4201_btn_stg"));
        Assert.False(Banner);
        Assert.Equal("チュートリアル 1/4", TextOf("txt"));
        var player = new PlayerStatus();
        player.Load();
        Assert.Equal(1, player.Holder.Item01);
        Assert.Equal(State.TUTORIAL_2, Tap("btn_0"));
        Assert.Equal(State.TUTORIAL_1, Tap("btn_1"));
        Assert.Equal(State.TUTORIAL_2, Tap("btn_0"));
        Assert.Equal(State.TUTORIAL_3, Tap("btn_0"));
        Assert.Equal(State.TUTORIAL_4, Tap("btn_0"));
        Printed();

        // the last page starts the game: a heart spent, the game scene and its music
        Assert.Equal(State.PLAY_GAME, Tap("btn_0", 4f));
        Assert.True(Save.GetClearTutorialFlg());
        Assert.Equal(4, Save.GetHeart());
        Assert.Equal("game", Application.loadedLevelName);
        string printed = Printed();
        Assert.Contains("[scene] game", printed);
        Assert.Contains("[sound] quasano_BGM_1", printed);

        // a give-up keeps the price paid: back in the menu the header shows the coins less the item
        host.Execute("key escape");
        Tap("pose_giveup");
        Assert.Equal("UIMenu2", Application.loadedLevelName);
        Assert.Equal((coins - 1000).ToString("#,0"), TextOf(Header + "coin"));
    }

    [Fact]
    public void NoHeartLeadsToThePlayGameErrorWithTheOfferWallAndRefundsTheItems()
    {
        Save.SaveTutorial(true);
        Save.SaveHeart(0);
        Save.SaveRecoveryTime(DateTime.Now.AddMinutes(10).ToString());
        SaveCoins(5000);
        StartAsGuest();
        Assert.Equal(0, HeartsShown());

        Assert.Equal(State.ITEMSELECT_DIALOG, Tap("btn_stg"));
        int coins = Common.Cache.Game.Coin;
        Tap("3101_btn_itme_01/toggle_item(Clone)", 0f);
        Assert.Equal(coins - 1000, Common.Cache.Game.Coin);
        Assert.Equal(State.PLAY_GAME_ERROR, Tap("4201_btn_stg"));
        Assert.True(Shown("UI__E_1(Clone)"));
        Assert.Equal(coins, Common.Cache.Game.Coin);
        Printed();
        Assert.Equal(State.PLAY_GAME_ERROR, Tap("btn_1", 0f));
        Assert.Contains("[ad] offers", Printed());
        Assert.Equal(State.RANKING_MENU, Tap("btn"));
        Assert.Equal(0, Save.GetHeart());
        Assert.Equal("UIMenu2", Application.loadedLevelName);
    }

    // ---- hearts over time in the header ----

    [Fact]
    public void HeartsComeBackEveryFifteenMinutesWithTheStockFirstAndTheHeaderShowsThem()
    {
        // none left, two in the stock, the next one due 20 minutes ago
        Save.SaveTutorial(true);
        Save.SaveHeart(0);
        Save.SaveStockHeart(2);
        Save.SaveRecoveryTime(DateTime.Now.AddMinutes(-20).ToString());
        StartAsGuest();

        // the stock's two, plus the ones due 20 and 5 minutes ago; the next in 10 minutes
        Assert.Equal(4, Save.GetHeart());
        Assert.Equal(0, Save.GetStockHeart());
        Assert.Equal(4, HeartsShown());
        Assert.StartsWith("09:", TextOf(Header + "time"));
        Assert.Equal(Common.Cache.Game.Coin.ToString("#,0"), TextOf(Header + "coin"));
        Assert.Equal("LV.1", TextOf(Header + "lv"));
        Assert.Equal("00%", TextOf(Header + "exp"));

        // a quarter of an hour in the background: the fifth heart, then MAX
        Background(() => Save.SaveRecoveryTime(DateTime.Now.AddMinutes(-1).ToString()));
        Wait(1.5f);
        Assert.Equal(5, Save.GetHeart());
        Assert.Equal(5, HeartsShown());
        Assert.Equal("MAX", TextOf(Header + "time"));

        // a start spends the fifth heart (it fades out in the header), whose recovery is due in 15 minutes
        Assert.Equal(State.ITEMSELECT_DIALOG, Tap("btn_stg"));
        Assert.Equal(State.PLAY_GAME, Tap("4201_btn_stg", 1f));
        Assert.True(Shown("eff_UI__heart_lost(Clone)"));
        Assert.Equal(4, Save.GetHeart());
        Assert.InRange((DateTime.Parse(Save.GetRecoveryTime()) - DateTime.Now).TotalMinutes, 14.9, 15);
        Wait(2f);
        Assert.Equal("game", Application.loadedLevelName);
    }
}
