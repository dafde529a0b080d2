/*
 * Maps the screen the menu is moving to onto a StateKind, runs that kind's coroutine and stores
 * the replies in ResultDataManager, Common.Cache or UserNetworkSaveData. Each request gets a fresh
 * Answer whose Receive method is handed to a connection object as its callback. Wait polls that
 * Answer every frame, and Send then writes the reply's outcome into a Result shared by every step
 * of the exchange. Most coroutines afterwards overwrite that value with their own checks of the
 * reply. WaitingConnection turns a final failure into the ERROR screen, while SetConnection runs
 * an exchange without reading its Result. The screen must fill parameter first for the exchanges
 * that read gameUserId or messageId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// サーバー通信の管理 (オブジェクト "ConnectionManager" に付ける).
/// 画面が変わる間 (UIMenuController が WaitingConnection を待つ間) に、次の画面 (UIMenuController.menuCursor)
/// に要る通信をして、結果を ResultDataManager と Common.Cache に入れる. 失敗したら次の画面はエラー画面.
/// </summary>
public class ConnectionManager : MonoBehaviour
{
	/// <summary>
	/// 通信の種類.
	/// </summary>
	public enum StateKind
	{
		/// <summary>
		/// TryGetStateKind never returns this kind, so it only runs through SetConnection; it is
		/// also the placeholder value when no screen matches.
		/// </summary>
		FIRST_CONNECTION,
		LOGIN,
		RANKING_MENU,
		RANKING_SENT,
		HEART_LIST,
		HEART_SENT,
		INVITE_LIST,
		INVITE_SENT,
		MESSAGEBOX,
		MESSAGEBOX_SENT,
		MESSAGEBOX_HEART_CONF,
		MESSAGEBOX_INVITATION_CONF,
		MESSAGEBOX_ADVERT_CONF,
		MESSAGEBOX_ALL_CONF,
		/// <summary>
		/// No screen maps to this kind; Connect reaches it through its default branch.
		/// </summary>
		GAME_CLEAR,
	}

	/// <summary>
	/// デバッグ用サーバーに繋ぐ.
	/// </summary>
	public static bool debugFlag = false;

	/// <summary>
	/// 画面から渡されるパラメーター (gameUserId, messageId...).
	/// </summary>
	public Dictionary<string, string> parameter;

	/// <summary>
	/// Passed to every connection object built here; Awake finds it on this GameObject or adds one.
	/// </summary>
	private MainConnection _mainConnection;

	/// <summary>
	/// 1回の通信の返答.
	/// </summary>
	private class Answer
	{
		/// <summary>
		/// Raw reply text; it stays null until Receive runs, and the DataMap parsers below read it
		/// only after Wait has returned.
		/// </summary>
		public string text;
		/// <summary>
		/// Set once by Receive and checked by Wait every frame; a new Answer is made for each
		/// request and is never reset.
		/// </summary>
		public bool isDone;

		public void Receive(string aText, StateKind kind)
		{
			Log.D("ConnectionManager - " + kind + " : " + aText);
			text = aText;
			isDone = true;
		}

		/// <summary>
		/// Parses text again on every read, so Login keeps the dictionary in a local; a reply whose
		/// top level is not a JSON object gives null through the as cast.
		/// </summary>
		public Dictionary<string, object> Dictionary
		{
			get { return Json.Deserialize(text) as Dictionary<string, object>; }
		}

		// JSON で、エラーが無い
		public bool IsSuccess
		{
			get
			{
				Dictionary<string, object> dict = Dictionary;
				// An error key at the top level means failure even when other keys are present,
				// and an unparsable reply also counts as failure.
				return dict != null && !dict.ContainsKey(ConnectionBase.Tag.Error);
			}
		}
	}

	/// <summary>
	/// 一連の通信の結果.
	/// </summary>
	private class Result
	{
		/// <summary>
		/// Shared by all steps of one exchange; each Send overwrites it with that reply's outcome,
		/// so later steps decide the final value.
		/// </summary>
		public bool success = true;
	}

	private void Awake()
	{
		_mainConnection = GetComponent<MainConnection>();
		if (_mainConnection == null)
		{
			_mainConnection = gameObject.AddComponent<MainConnection>();
		}
	}

	/// <summary>
	/// 画面遷移を待たない通信 (起動時、ゲーム終了時) を始める.
	/// </summary>
	public void SetConnection(StateKind kind)
	{
		// The Result is never read, so a failed boot or game clear does not switch the menu to
		// ERROR.
		StartCoroutine(Connect(kind, new Result()));
	}

	/// <summary>
	/// 次の画面に要る通信をして終わるまで待つ. 失敗したら次の画面をエラー画面にする.
	/// </summary>
	public IEnumerator WaitingConnection()
	{
		StateKind kind;
		// Screens with no exchange, ERROR among them, end at once and leave menuCursor unchanged.
		if (!TryGetStateKind(UIMenuController.menuCursor, out kind))
		{
			yield break;
		}

		Result result = new Result();
		// Yielding on the nested coroutine holds this one until every step, including nested Send
		// and Wait calls, has finished.
		yield return StartCoroutine(Connect(kind, result));

		if (!result.success)
		{
			Log.D("ConnectionManager - " + kind + " failed");
			// Replaces the screen the menu was heading to; InviteSent may already have set
			// UIMenuController.Error to AlreadyInvited.
			UIMenuController.menuCursor = UIMenu.State.ERROR;
		}
	}

	// 画面ごとの通信
	private static bool TryGetStateKind(UIMenu.State state, out StateKind kind)
	{
		switch (state)
		{
		case UIMenu.State.LOGIN: kind = StateKind.LOGIN; return true;
		case UIMenu.State.RANKING_MENU: kind = StateKind.RANKING_MENU; return true;
		case UIMenu.State.RANKING_SENT: kind = StateKind.RANKING_SENT; return true;
		case UIMenu.State.HEART_LIST: kind = StateKind.HEART_LIST; return true;
		case UIMenu.State.HEART_SENT: kind = StateKind.HEART_SENT; return true;
		case UIMenu.State.INVITE_LIST: kind = StateKind.INVITE_LIST; return true;
		case UIMenu.State.INVITE_SENT: kind = StateKind.INVITE_SENT; return true;
		case UIMenu.State.MESSAGEBOX: kind = StateKind.MESSAGEBOX; return true;
		case UIMenu.State.MESSAGEBOX_SENT: kind = StateKind.MESSAGEBOX_SENT; return true;
		case UIMenu.State.MESSAGEBOX_HEART_CONF: kind = StateKind.MESSAGEBOX_HEART_CONF; return true;
		case UIMenu.State.MESSAGEBOX_INVITATION_CONF: kind = StateKind.MESSAGEBOX_INVITATION_CONF; return true;
		case UIMenu.State.MESSAGEBOX_ADVERT_CONF: kind = StateKind.MESSAGEBOX_ADVERT_CONF; return true;
		case UIMenu.State.MESSAGEBOX_ALL_CONF: kind = StateKind.MESSAGEBOX_ALL_CONF; return true;
		}
		// The out parameter must be assigned, but callers ignore it when false is returned.
		kind = StateKind.FIRST_CONNECTION;
		return false;
	}

	private IEnumerator Connect(StateKind kind, Result result)
	{
		// Returns the coroutine without starting it, and the caller wraps it in StartCoroutine;
		// HEART_LIST and INVITE_LIST share one fetch, and the three single-message confirmations
		// share Receive.
		switch (kind)
		{
		case StateKind.FIRST_CONNECTION:
			return Boot(kind, result);
		case StateKind.LOGIN:
			return Login(kind, result);
		case StateKind.RANKING_MENU:
			return RankingMenu(kind, result);
		case StateKind.RANKING_SENT:
			return RankingSent(kind, result);
		case StateKind.HEART_LIST:
		case StateKind.INVITE_LIST:
			return Fivetalk(kind, result);
		case StateKind.HEART_SENT:
			return HeartSent(kind, result);
		case StateKind.INVITE_SENT:
			return InviteSent(kind, result);
		case StateKind.MESSAGEBOX:
			return MessageBox(kind, result);
		case StateKind.MESSAGEBOX_SENT:
			return MessageBoxSent(kind, result);
		case StateKind.MESSAGEBOX_HEART_CONF:
		case StateKind.MESSAGEBOX_INVITATION_CONF:
		case StateKind.MESSAGEBOX_ADVERT_CONF:
			return Receive(kind, result);
		case StateKind.MESSAGEBOX_ALL_CONF:
			return BoxReceive(kind, result);
		default:
			// Reached by GAME_CLEAR and by any kind not listed above.
			return GameClear(kind, result);
		}
	}

	private IEnumerator Wait(Answer answer)
	{
		// Has no time limit: the loop ends only after the connection has called Receive.
		while (!answer.isDone)
		{
			yield return null;
		}
	}

	/// <summary>
	/// 通信を送って (form が null なら GetData) 返答を待ち、返答にエラーが無ければ成功にする.
	/// connection は answer.Receive に返答を返すもの.
	/// </summary>
	private IEnumerator Send(Answer answer, GameConnection connection, Dictionary<string, string> form, Result result)
	{
		// A null form means a plain fetch; otherwise the form is posted together with the saved
		// game user id.
		if (form == null)
		{
			connection.GetData();
		}
		else
		{
			connection.SendData(GameUserId, form);
		}
		yield return StartCoroutine(Wait(answer));

		// Overwrites any earlier value, so in a multi-step exchange the latest reply counts until
		// the caller checks again.
		result.success = answer.IsSuccess;
	}

	private string GameUserId
	{
		// Read again on every send, so sends made after Login use the id that Login saved.
		get { return UserNetworkSaveData.GetInstance.GetGameUserId(); }
	}

	// 画面のパラメーターの番号
	private int GetIndex(string key)
	{
		// The screen's value is parsed as an int with -1 as the default, which every caller's
		// range check rejects; gameUserId and messageId are used as list positions, not ids.
		return DataMapper.TryParseToIntWithDefault(DicSafeInput.Get(parameter, key), -1);
	}

	// 画面のパラメーター messageId のメッセージ
	private bool TryGetMessage(out MessageList message)
	{
		List<MessageList> list = ResultDataManager.GetInstances.GetMessageListData();
		// For example, with three messages, messageId "2" picks list[2], while "3" or "-1" fails.
		int index = GetIndex("messageId");
		if (list != null && index >= 0 && index < list.Count)
		{
			message = list[index];
			return true;
		}
		// Callers ignore this placeholder when false is returned.
		message = new MessageList();
		return false;
	}

	#region 起動時

	private IEnumerator Boot(StateKind kind, Result result)
	{
		Answer answer = new Answer();
		// A fetch with no form; the reply is stored and the first-start flag saved only when it
		// succeeds.
		yield return StartCoroutine(Send(answer, new FirstConnection(_mainConnection, answer.Receive, kind), null, result));
		if (result.success)
		{
			ResultDataManager.GetInstances.SetFirstBootData(answer.Dictionary);
			UserNetworkSaveData.GetInstance.SaveFirstStart(true);
		}
	}

	#endregion

	#region ログイン

	/// <summary>
	/// ゲームユーザーIDが無ければ新規登録、あればログイン. サーバーが知らないユーザーなら登録し直す.
	/// </summary>
	private IEnumerator Login(StateKind kind, Result result)
	{
		UserNetworkSaveData userNetworkData = UserNetworkSaveData.GetInstance;
		Dictionary<string, string> form = new Dictionary<string, string>();
		// The same form, carrying the saved token, serves both the login and the registration
		// request.
		form[ConnectionBase.Tag.Token] = userNetworkData.GetUserToken();

		// With no saved game user id, registration runs straight away without a login attempt.
		bool isNewUser = string.IsNullOrEmpty(userNetworkData.GetGameUserId());
		if (!isNewUser)
		{
			Answer login = new Answer();
			yield return StartCoroutine(Send(login, new LoginConnection(_mainConnection, login.Receive, kind), form, result));

			// Parsed from the raw text whatever Send decided: no parseable data fails, and an
			// error fails unless its reason is NotUser.
			LoginDataMap loginData = new LoginDataMap(login.text);
			if (!loginData.IsExist())
			{
				result.success = false;
				yield break;
			}
			if (loginData.Error != null)
			{
				if (loginData.Error.Result != LoginDataMap.ErrorMap.Reason.NotUser)
				{
					result.success = false;
					yield break;
				}
				// When the server no longer knows this id, the code falls through to registration
				// with the same token.
				isNewUser = true;
			}
		}

		if (isNewUser)
		{
			Answer newUser = new Answer();
			yield return StartCoroutine(Send(newUser, new NewUserConnection(_mainConnection, newUser.Receive, kind), form, result));

			Dictionary<string, object> dict = newUser.Dictionary;
			// An unparsable reply gives an empty id here, and an empty id fails the exchange even
			// when the reply had no error key.
			string gameUserId = dict == null ? string.Empty : DataMapper.TryParseToStringIgnoreNull(dict, ConnectionBase.Tag.GameUserID);
			if (!result.success || gameUserId == string.Empty)
			{
				result.success = false;
				yield break;
			}

			userNetworkData.SaveUserGameId(gameUserId);
			// dict cannot be null at this point, because an empty id has already returned; an
			// empty token leaves the saved one in place.
			string token = DataMapper.TryParseToStringIgnoreNull(dict, ConnectionBase.Tag.Token);
			if (token != string.Empty)
			{
				userNetworkData.SaveUserToken(token);
			}
		}
	}

	#endregion

	#region ホーム (ランキング)

	/// <summary>
	/// ランキング、ハートを最後に送った日、メッセージボックスの件数.
	/// ゲストは5トークユーザーでないのでランキングは無し (自分だけ表示).
	/// </summary>
	private IEnumerator RankingMenu(StateKind kind, Result result)
	{
		Answer ranking = new Answer();
		Answer heart = new Answer();
		Answer list = new Answer();
		// All three requests go out before any wait, so they run side by side and may reply in any
		// order.
		new RankingConnection(_mainConnection, ranking.Receive, kind).GetData();
		new HeartConnection(_mainConnection, heart.Receive, kind).GetData();
		new MessageConnection(_mainConnection, list.Receive, kind).GetData();
		yield return StartCoroutine(Wait(ranking));
		yield return StartCoroutine(Wait(heart));
		yield return StartCoroutine(Wait(list));

		// Each of the three replies can mark the result failed on its own, and a failure does not
		// stop the other replies from being stored.
		SetRanking(ranking, result);

		if (heart.IsSuccess)
		{
			ResultDataManager.GetInstances.SetLastSendDate(heart.Dictionary);
		}
		else
		{
			result.success = false;
		}

		if (list.IsSuccess)
		{
			ResultDataManager.GetInstances.SetMessageListData(list.Dictionary);
		}
		else
		{
			result.success = false;
		}
	}

	/// <summary>
	/// ランキングの返答を ResultDataManager に入れる. 5トークユーザーでない (ゲスト) ならランキングは無し.
	/// </summary>
	private static void SetRanking(Answer ranking, Result result)
	{
		// In GameClear the preceding Send has already marked an error reply as failed; the error
		// branch below overwrites that, so a guest's game clear still succeeds.
		RankingDataMap rankingData = new RankingDataMap(ranking.text);
		if (!rankingData.IsExist())
		{
			result.success = false;
		}
		else if (rankingData.Error != null)
		{
			// Any error also clears the stored ranking; only NotFivetalkUser keeps the exchange
			// successful.
			result.success = rankingData.Error.Result == RankingDataMap.ErrorMap.Reason.NotFivetalkUser;
			ResultDataManager.GetInstances.SetRankingData(null);
		}
		else
		{
			ResultDataManager.GetInstances.SetRankingData(rankingData);
		}
	}

	/// <summary>
	/// ランキングの友達にハートを送る.
	/// </summary>
	private IEnumerator RankingSent(StateKind kind, Result result)
	{
		List<PersonalData> rankingData = ResultDataManager.GetInstances.GetRankingData();
		// The value is the friend's position in the stored ranking list; an out-of-range position
		// fails without sending anything.
		int index = GetIndex("gameUserId");
		if (rankingData == null || index < 0 || index >= rankingData.Count)
		{
			result.success = false;
			yield break;
		}

		PersonalData friend = rankingData[index];
		Dictionary<string, string> form = new Dictionary<string, string>();
		form[ConnectionBase.Tag.PresentGameUserID] = friend.game_user_id;

		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new PresentConnection(_mainConnection, answer.Receive, kind), form, result));
		if (result.success)
		{
			// Records the send locally under the friend's five_talk_user_id; the ranking is not
			// fetched again here.
			ResultDataManager.GetInstances.AddLastSendDate(friend.five_talk_user_id);
		}
	}

	#endregion

	#region 5トーク (ハートのおねだり、招待)

	private IEnumerator Fivetalk(StateKind kind, Result result)
	{
		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new FivetalkConnection(_mainConnection, answer.Receive, kind), null, result));

		FivetalkDataMap fivetalkData = new FivetalkDataMap(answer.text);
		// Replaces Send's outcome: only a parseable reply without an error counts as success.
		result.success = fivetalkData.IsExist() && fivetalkData.Error == null;
		if (result.success)
		{
			// The same map object is stored in both Common.Cache and ResultDataManager.
			Common.Cache.FivetalkData = fivetalkData;
			ResultDataManager.GetInstances.SetFivetalkData(fivetalkData);
		}
	}

	/// <summary>
	/// 友達にハートをおねだりする.
	/// </summary>
	private IEnumerator HeartSent(StateKind kind, Result result)
	{
		List<FivetalkUserData> friends = ResultDataManager.GetInstances.GetFiveTalkHeart();
		// The target is chosen by position in GetFiveTalkHeart; an out-of-range position fails
		// before any request is made.
		int index = GetIndex("gameUserId");
		if (friends == null || index < 0 || index >= friends.Count)
		{
			result.success = false;
			yield break;
		}

		Dictionary<string, string> form = new Dictionary<string, string>();
		form[ConnectionBase.Tag.RequestGameUserID] = friends[index].game_user_id;

		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new RequestConnection(_mainConnection, answer.Receive, kind), form, result));
	}

	/// <summary>
	/// 友達を招待する. 招待済みならエラー画面 (招待済み).
	/// </summary>
	private IEnumerator InviteSent(StateKind kind, Result result)
	{
		// The target comes from Common.Cache.Invite, not from parameter.
		string fiveTalkUserId = Common.Cache.Invite.UserID;
		Dictionary<string, string> form = new Dictionary<string, string>();
		form[ConnectionBase.Tag.InvitationID] = fiveTalkUserId;

		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new InviteConnection(_mainConnection, answer.Receive, kind), form, result));

		InviteListDataMap inviteData = new InviteListDataMap(answer.text);
		// Success requires an Invitation in the reply, and this overwrites Send's own outcome.
		result.success = inviteData.IsExist() && inviteData.Invitation != null;
		if (result.success)
		{
			Common.Cache.AddInvitedList(fiveTalkUserId);
			yield break;
		}

		// {"error":{"invitation_five_talk_user_id": ...}} は招待済み
		Dictionary<string, object> dict = answer.Dictionary;
		// The dict check covers an unparsable reply, and an error value that is not an object also
		// gives null through the as cast.
		Dictionary<string, object> error = dict == null ? null : GetValue(dict, ConnectionBase.Tag.Error) as Dictionary<string, object>;
		if (error != null && error.ContainsKey(ConnectionBase.Tag.InvitationID))
		{
			// The id is still added to the invited list; result stays false, so WaitingConnection
			// shows ERROR with the AlreadyInvited kind.
			Common.Cache.AddInvitedList(fiveTalkUserId);
			UIMenuController.Error = UIMenuController.ErrorKind.AlreadyInvited;
		}
	}

	/// <summary>
	/// Returns null for a missing key, where the indexer would throw.
	/// </summary>
	private static object GetValue(Dictionary<string, object> dict, string key)
	{
		object value;
		dict.TryGetValue(key, out value);
		return value;
	}

	#endregion

	#region メッセージボックス

	private IEnumerator MessageBox(StateKind kind, Result result)
	{
		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new MessageConnection(_mainConnection, answer.Receive, kind), null, result));
		if (result.success)
		{
			// Replaces the stored message list, which TryGetMessage and BoxReceive later index.
			ResultDataManager.GetInstances.SetMessageListData(answer.Dictionary);
		}
	}

	/// <summary>
	/// おねだりにハートを送って答える.
	/// </summary>
	private IEnumerator MessageBoxSent(StateKind kind, Result result)
	{
		MessageList message;
		HeartList request;
		// Needs both the message at messageId and a request entry keyed by its listId; if either
		// is missing the exchange fails without a request.
		if (!TryGetMessage(out message) || !ResultDataManager.GetInstances.GetRequestList().TryGetValue(message.listId, out request))
		{
			result.success = false;
			yield break;
		}

		Dictionary<string, string> form = new Dictionary<string, string>();
		form[ConnectionBase.Tag.PresentGameUserID] = request.game_user_id;
		// The message's listId is also sent as the id of the request this present answers.
		form[ConnectionBase.Tag.PresentRequestID] = message.listId;

		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new PresentConnection(_mainConnection, answer.Receive, kind), form, result));
	}

	/// <summary>
	/// 1件受け取り、ハートをストックに入れる. 受け取った数は parameter の changeHeart.
	/// </summary>
	private IEnumerator Receive(StateKind kind, Result result)
	{
		MessageList message;
		if (!TryGetMessage(out message))
		{
			result.success = false;
			yield break;
		}

		Dictionary<string, string> form = new Dictionary<string, string>();
		form[ConnectionBase.Tag.ID] = message.listId;

		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new ReceiveConnection(_mainConnection, answer.Receive, kind), form, result));
		if (result.success)
		{
			// parameter cannot be null here, since TryGetMessage succeeded only because it held
			// messageId; the count is read before ProcessType runs.
			int heart = HeartReceiver.Instance.GetHeart(message);
			HeartReceiver.Instance.ProcessType(message);
			parameter["changeHeart"] = heart.ToString();
		}
	}

	/// <summary>
	/// おねだり以外をまとめて受け取り、ハートをストックに入れる.
	/// </summary>
	private IEnumerator BoxReceive(StateKind kind, Result result)
	{
		List<MessageList> list = ResultDataManager.GetInstances.GetMessageListData();
		if (list == null)
		{
			result.success = false;
			yield break;
		}

		List<string> ids = new List<string>();
		foreach (MessageList message in list)
		{
			// Requests are skipped here; MessageBoxSent answers them one at a time.
			if (message.type != ConnectionBase.Tag.MessageTypeRequest)
			{
				ids.Add(message.listId);
			}
		}

		// With nothing to receive, result keeps its starting true value and the menu goes on to
		// the next screen as usual.
		if (ids.Count == 0)
		{
			// 受け取れるものが無い (依頼だけ) なら通信しない
			yield break;
		}

		Dictionary<string, string> form = new Dictionary<string, string>();
		// All ids go in one comma-joined string; for example, ids "7" and "9" become "7,9".
		form[ConnectionBase.Tag.IdArray] = string.Join(",", ids.ToArray());

		Answer answer = new Answer();
		yield return StartCoroutine(Send(answer, new BoxReceiveConnection(_mainConnection, answer.Receive, kind), form, result));
		if (result.success)
		{
			// The whole list is passed, requests included, only after the server accepted the
			// batch.
			HeartReceiver.Instance.ReceiveAllHeart(list);
		}
	}

	#endregion

	#region ゲーム終了

	/// <summary>
	/// スコアを送り、メニューに戻った時のホームが新しいスコアを出すようにランキングも取り直す.
	/// 倒した敵の点は 0.2 秒後に入る (MonsterScript.DestroyMonster) ので、それを待ってリザルトと同じスコアを送る.
	/// </summary>
	private IEnumerator GameClear(StateKind kind, Result result)
	{
		yield return new WaitForSeconds(0.2f);

		Answer answer = new Answer();
		// A fetch with no form; if it fails, the ranking is not fetched again.
		yield return StartCoroutine(Send(answer, new ClearConnection(_mainConnection, answer.Receive, kind), null, result));
		if (!result.success)
		{
			yield break;
		}

		Answer ranking = new Answer();
		yield return StartCoroutine(Send(ranking, new RankingConnection(_mainConnection, ranking.Receive, kind), null, result));
		SetRanking(ranking, result);
	}

	#endregion
}
