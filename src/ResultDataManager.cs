/*
 * A lazily created singleton that turns parsed server replies into the lists and dictionaries the
 * screens read. Each public Set method rebuilds its field from scratch, replacing the earlier
 * result rather than merging into it. Several of them also feed a shared profile cache keyed by
 * game user ID, so names and images learned from the ranking, the message box or the Fivetalk
 * friends are later served by GetFiveTalkProfileById. Getters return the live collections, not
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// サーバーの返答を画面が読む形で持つ.
/// ConnectionManager の通信が値を入れ、各画面が読む.
/// </summary>
public class ResultDataManager
{
	private static ResultDataManager _instance;

	/// <summary>
	/// Created on first access, and nothing here resets it, so the data stays across scenes.
	/// </summary>
	public static ResultDataManager GetInstances
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ResultDataManager();
			}
			return _instance;
		}
	}

	// 起動時の設定
	private FirstBootData firstBootData;

	// 週間ランキング (順位順、自分が圏外なら最後に自分)
	private List<PersonalData> rankingData;

	// メッセージボックス (日付の新しい順)
	private List<MessageList> messageListData;
	/// <summary>
	/// Message-box entries per kind, keyed by the server's row ID as a string; MessageList.listId
	/// points into these.
	/// </summary>
	private Dictionary<string, HeartList> presentList = new Dictionary<string, HeartList>();
	private Dictionary<string, HeartList> requestList = new Dictionary<string, HeartList>();
	private Dictionary<string, ReceiveItemList> invitationList = new Dictionary<string, ReceiveItemList>();
	private Dictionary<string, ReceiveItemList> advertList = new Dictionary<string, ReceiveItemList>();

	// 5トークの自分と、ゲームをしている友達
	private FivetalkUserData fiveTalkUserData;
	private List<FivetalkUserData> fiveTalkHeart;

	// ゲームユーザーIDごとの名前と画像
	private Dictionary<string, ProfileData> profiles = new Dictionary<string, ProfileData>();

	// 5トークユーザーIDごとのハートを最後に送った日
	private Dictionary<string, string> lastSendDate = new Dictionary<string, string>();

	private ResultDataManager()
	{
	}

	#region 起動時の設定

	public void SetFirstBootData(Dictionary<string, object> dict)
	{
		FirstBootData data = new FirstBootData();
		data.id = DataMapper.TryParseToIntWithDefault(dict, ConnectionBase.Tag.ID, 0);
		data.game_name = DataMapper.TryParseToStringIgnoreNull(dict, ConnectionBase.Tag.GameName);
		data.html_path = DataMapper.TryParseToStringIgnoreNull(dict, ConnectionBase.Tag.HtmlPath);
		data.method = DataMapper.TryParseToStringIgnoreNull(dict, ConnectionBase.Tag.Method);
		data.max_heart = DataMapper.TryParseToIntWithDefault(dict, ConnectionBase.Tag.MaxHeart, 0);
		data.recovery_heart_time = DataMapper.TryParseToIntWithDefault(dict, ConnectionBase.Tag.RecoveryHeartTime, 0);
		data.database_name = DataMapper.TryParseToStringIgnoreNull(dict, ConnectionBase.Tag.DatabaseName);
		// A fresh FirstBootData replaces the old one, so no field carries over from an earlier
		// reply.
		firstBootData = data;
	}

	#endregion

	#region ランキング

	/// <summary>
	/// ランキングを入れる. 記録が無い (または5トークユーザーでない) 時は null.
	/// </summary>
	public void SetRankingData(RankingDataMap map)
	{
		// Cleared first so that any early return leaves null rather than the previous list.
		rankingData = null;
		if (map == null || map.Rankings == null)
		{
			return;
		}

		List<PersonalData> list = new List<PersonalData>();
		foreach (RankingDataMap.RankingScoreMap score in map.Rankings)
		{
			// The id is the 0-based position in the server's order.
			list.Add(ToPersonalData(score, list.Count));
		}

		// 自分が圏外なら最後に入れる
		RankingDataMap.RankingScoreMap mine = map.MyRankingScore;
		// The player's own score is appended only if its game user ID isn't already among the
		// rows; with 10 rows and the player absent, the player gets id 10 at the end.
		if (mine != null && !list.Exists(data => data.game_user_id == mine.GameUserID))
		{
			list.Add(ToPersonalData(mine, list.Count));
		}

		// With no rows and no own score, rankingData stays null, so callers see null rather than
		// an empty list.
		if (list.Count > 0)
		{
			rankingData = list;
		}
	}

	public List<PersonalData> GetRankingData()
	{
		return rankingData;
	}

	private PersonalData ToPersonalData(RankingDataMap.RankingScoreMap score, int index)
	{
		PersonalData data = new PersonalData();
		data.id = index;
		data.game_user_id = score.GameUserID;
		data.week_id = DataMapper.TryParseToIntWithDefault(score.WeekID, 0);
		data.score = score.Score;
		data.updated_at = score.UpdatedAt;
		data.five_talk_user_id = score.FivetalkUserID;
		data.five_talk_display_name = score.FivetalkDisplayName;
		data.five_talk_image_url = score.FivetalkImageUrl;
		// Each row also feeds the profile cache, which skips rows whose ID or name is empty.
		SetProfile(score.GameUserID, score.FivetalkDisplayName, score.FivetalkImageUrl);
		return data;
	}

	#endregion

	#region ハートを送った日

	/// <summary>
	/// heart の返答 (送ったプレゼントの履歴) から、友達ごとに最後に送った日を入れる.
	/// </summary>
	public void SetLastSendDate(Dictionary<string, object> dict)
	{
		// Keeps only the newest date per Fivetalk user: for two presents to the same friend on
		// different days, the later DateTime wins whatever their order in the reply.
		Dictionary<string, DateTime> latest = new Dictionary<string, DateTime>();
		foreach (Dictionary<string, object> item in GetList(dict, ConnectionBase.Tag.MessageTypePresent))
		{
			string fiveTalkUserId = DataMapper.TryParseToStringIgnoreNull(item, ConnectionBase.Tag.FiveTalkUserID);
			DateTime date = DataMapper.TryParseStringToDate(item, ConnectionBase.Tag.PresentDate);
			DateTime last;
			// An empty user ID is skipped; the first date seen for a user is stored, then replaced
			// only by a strictly later one.
			if (fiveTalkUserId != string.Empty && (!latest.TryGetValue(fiveTalkUserId, out last) || last < date))
			{
				latest[fiveTalkUserId] = date;
			}
		}

		// Replaced as a whole, so friends absent from this reply lose any date recorded earlier,
		// including dates added by AddLastSendDate.
		lastSendDate = new Dictionary<string, string>();
		foreach (KeyValuePair<string, DateTime> pair in latest)
		{
			lastSendDate[pair.Key] = ToSendDate(pair.Value);
		}
	}

	/// <summary>
	/// 今日ハートを送った.
	/// </summary>
	public void AddLastSendDate(string fiveTalkUserId)
	{
		// Uses local DateTime.Now and overwrites any stored date, so the friend counts as sent
		// today until the next SetLastSendDate replaces the dictionary.
		lastSendDate[fiveTalkUserId] = ToSendDate(DateTime.Now);
	}

	public Dictionary<string, string> GetLastSendDate()
	{
		return lastSendDate;
	}

	// DateClass.GetTodayDate() と比べる日付 (yyyy-MM-dd)
	private static string ToSendDate(DateTime date)
	{
		// Only the day is kept, so two sends on the same day give the same string.
		return date.ToString(Define.Date.yyyyMMdd);
	}

	#endregion

	#region メッセージボックス

	/// <summary>
	/// list の返答 (present, request, advertising, invitation) を入れる. 無い種類は "There is no list" のエラー.
	/// </summary>
	public void SetMessageListData(Dictionary<string, object> dict)
	{
		// All four dictionaries are replaced before filling, so an entry missing from this reply
		// disappears from the box.
		presentList = new Dictionary<string, HeartList>();
		requestList = new Dictionary<string, HeartList>();
		invitationList = new Dictionary<string, ReceiveItemList>();
		advertList = new Dictionary<string, ReceiveItemList>();
		List<MessageList> list = new List<MessageList>();

		foreach (Dictionary<string, object> item in GetList(dict, ConnectionBase.Tag.MessageTypePresent))
		{
			HeartList heart = ToHeartList(item, ListKind.PRESENT, ConnectionBase.Tag.PresentGameUserID, ConnectionBase.Tag.PresentAt);
			// Two items with the same id overwrite each other in the dictionary, yet each still
			// adds a MessageList row that points at the survivor.
			presentList[heart.id.ToString()] = heart;
			list.Add(ToMessageList(heart.id.ToString(), ConnectionBase.Tag.MessageTypePresent));
		}

		foreach (Dictionary<string, object> item in GetList(dict, ConnectionBase.Tag.MessageTypeRequest))
		{
			HeartList heart = ToHeartList(item, ListKind.REQUEST, ConnectionBase.Tag.RequestGameUserID, ConnectionBase.Tag.RequestAt);
			requestList[heart.id.ToString()] = heart;
			list.Add(ToMessageList(heart.id.ToString(), ConnectionBase.Tag.MessageTypeRequest));
		}

		foreach (Dictionary<string, object> item in GetList(dict, ConnectionBase.Tag.MessageTypeAdvert))
		{
			// Adverts key the dictionary by the row ID and keep the advertising ID separately in
			// receive.id.
			ReceiveItemList receive = ToReceiveItemList(item, ConnectionBase.Tag.AdvertisingID, ConnectionBase.Tag.AdvertisingAt);
			advertList[receive.list_id.ToString()] = receive;
			list.Add(ToMessageList(receive.list_id.ToString(), ConnectionBase.Tag.MessageTypeAdvert));
		}

		foreach (Dictionary<string, object> item in GetList(dict, ConnectionBase.Tag.MessageTypeInvitation))
		{
			ReceiveItemList receive = ToReceiveItemList(item, InviteListDataMap.InvitationMap.Key.InvitationID, ConnectionBase.Tag.InvitationAt);
			invitationList[receive.list_id.ToString()] = receive;
			list.Add(ToMessageList(receive.list_id.ToString(), ConnectionBase.Tag.MessageTypeInvitation));
		}

		// Sorting has to run after all four dictionaries are filled, because GetDate looks each
		// entry up in them.
		messageListData = GetDateDataFilter(list);
	}

	public List<MessageList> GetMessageListData()
	{
		return messageListData;
	}

	/// <summary>
	/// 日付の新しい順に並べたリスト. メッセージボックスはこの順で持つので、番号は GetMessageListData と同じ.
	/// </summary>
	public List<MessageList> GetDateDataFilter(List<MessageList> list)
	{
		if (list == null)
		{
			return null;
		}
		// OrderByDescending is a stable sort, so entries with equal dates keep insertion order:
		// presents, then requests, adverts and invitations. The dates come from the current
		// dictionaries, so every listId must already be stored there.
		return list.OrderByDescending(message => DataMapper.TryParseStringToDate(GetDate(message))).ToList();
	}

	public Dictionary<string, HeartList> GetPresentList()
	{
		return presentList;
	}

	public Dictionary<string, HeartList> GetRequestList()
	{
		return requestList;
	}

	public Dictionary<string, ReceiveItemList> GetInvitation()
	{
		return invitationList;
	}

	public Dictionary<string, ReceiveItemList> GetAdvert()
	{
		return advertList;
	}

	private string GetDate(MessageList message)
	{
		// An unknown type yields the empty string, while an unknown listId for a known type makes
		// the dictionary indexer throw KeyNotFoundException.
		switch (message.type)
		{
		case ConnectionBase.Tag.MessageTypePresent:
			return presentList[message.listId].friend_at;
		case ConnectionBase.Tag.MessageTypeRequest:
			return requestList[message.listId].friend_at;
		case ConnectionBase.Tag.MessageTypeAdvert:
			return advertList[message.listId].date_at;
		case ConnectionBase.Tag.MessageTypeInvitation:
			return invitationList[message.listId].date_at;
		}
		return string.Empty;
	}

	private HeartList ToHeartList(Dictionary<string, object> item, ListKind kind, string userKey, string dateKey)
	{
		// Shared by presents and requests: userKey and dateKey select which reply fields hold the
		// friend and the time, and the friend's name and image go to the profile cache.
		HeartList heart = new HeartList();
		heart.list_kind = kind;
		heart.id = DataMapper.TryParseToIntWithDefault(item, ConnectionBase.Tag.ID, 0);
		heart.game_user_id = DataMapper.TryParseToStringIgnoreNull(item, userKey);
		heart.image_url = DataMapper.TryParseToStringIgnoreNull(item, ConnectionBase.Tag.FriendImageURL);
		heart.friend_at = DataMapper.TryParseToStringIgnoreNull(item, dateKey);
		SetProfile(heart.game_user_id, DataMapper.TryParseToStringIgnoreNull(item, ConnectionBase.Tag.FriendDisplayName), heart.image_url);
		return heart;
	}

	private ReceiveItemList ToReceiveItemList(Dictionary<string, object> item, string idKey, string dateKey)
	{
		// list_id is the message-box row, while id is the advert or invitation ID read through
		// idKey.
		ReceiveItemList receive = new ReceiveItemList();
		receive.list_id = DataMapper.TryParseToIntWithDefault(item, ConnectionBase.Tag.ID, 0);
		receive.id = DataMapper.TryParseToIntWithDefault(item, idKey, 0);
		receive.item_id = DataMapper.TryParseToIntWithDefault(item, ConnectionBase.Tag.ItemID, 0);
		receive.number = DataMapper.TryParseToIntWithDefault(item, ConnectionBase.Tag.Number, 0);
		receive.date_at = DataMapper.TryParseToStringIgnoreNull(item, dateKey);
		return receive;
	}

	private MessageList ToMessageList(string listId, string type)
	{
		MessageList message = new MessageList();
		message.listId = listId;
		message.type = type;
		return message;
	}

	// 種類のリスト (エラーなら空)
	private static List<Dictionary<string, object>> GetList(Dictionary<string, object> dict, string key)
	{
		// Returns an empty list when dict is null, when the key is absent or when its value isn't
		// a List<object>, and drops elements that aren't dictionaries, so callers can loop without
		// checks.
		List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
		object obj;
		if (dict != null && dict.TryGetValue(key, out obj) && obj is List<object>)
		{
			foreach (object item in (List<object>)obj)
			{
				Dictionary<string, object> itemDict = item as Dictionary<string, object>;
				if (itemDict != null)
				{
					result.Add(itemDict);
				}
			}
		}
		return result;
	}

	#endregion

	#region 5トーク

	/// <summary>
	/// update の返答を入れる. 友達のうちゲームユーザーIDを持つ人がハートをおねだりできる相手.
	/// </summary>
	public void SetFivetalkData(FivetalkDataMap map)
	{
		// Both fields are replaced even when the reply has no user, which leaves an empty user
		// object rather than the old one.
		fiveTalkUserData = new FivetalkUserData();
		fiveTalkHeart = new List<FivetalkUserData>();

		if (map.User != null)
		{
			fiveTalkUserData.user_id = map.User.UserID;
			// The player's own game user ID comes from local save data, not from the reply.
			fiveTalkUserData.game_user_id = UserNetworkSaveData.GetInstance.GetGameUserId();
			fiveTalkUserData.display_name = map.User.DisplayName;
			fiveTalkUserData.image_url = map.User.ImageUrl;
			fiveTalkUserData.joined_at = DataMapper.TryParseToIntWithDefault(map.User.JoinedAt, 0);
		}

		// With no address list, fiveTalkHeart stays an empty list, not null.
		if (map.Address == null)
		{
			return;
		}

		foreach (FivetalkDataMap.AddressMap address in map.Address)
		{
			// Only friends with a game user ID other than string.Empty go into fiveTalkHeart and
			// the profile cache.
			if (address.GameUserID == string.Empty)
			{
				continue;
			}

			FivetalkUserData friend = new FivetalkUserData();
			friend.user_id = address.FollowerFivetalkUserID;
			friend.game_user_id = address.GameUserID;
			friend.display_name = address.FivetalkDisplayName;
			friend.image_url = address.FivetalkImageUrl;
			friend.joined_at = DataMapper.TryParseToIntWithDefault(address.JoinedAt, 0);
			fiveTalkHeart.Add(friend);

			SetProfile(address.GameUserID, address.FivetalkDisplayName, address.FivetalkImageUrl);
		}
	}

	public FivetalkUserData GetFiveTalkUserData()
	{
		return fiveTalkUserData;
	}

	public List<FivetalkUserData> GetFiveTalkHeart()
	{
		return fiveTalkHeart;
	}

	/// <summary>
	/// ゲームユーザーIDの名前と画像. 知らない人なら空.
	/// </summary>
	public ProfileData GetFiveTalkProfileById(string game_user_id)
	{
		ProfileData profile;
		// A null ID or an unknown user returns a new empty ProfileData instead of null, so callers
		// can read its fields directly.
		if (game_user_id != null && profiles.TryGetValue(game_user_id, out profile))
		{
			return profile;
		}
		return new ProfileData();
	}

	private void SetProfile(string gameUserId, string displayName, string imageUrl)
	{
		// Rows without an ID or a display name are ignored, so a later row lacking a name can't
		// blank an existing profile; a row with a name replaces it, image included even if that is
		// empty.
		if (string.IsNullOrEmpty(gameUserId) || string.IsNullOrEmpty(displayName))
		{
			return;
		}
		ProfileData profile = new ProfileData();
		profile.display_name = displayName;
		profile.image_url = imageUrl;
		profiles[gameUserId] = profile;
	}

	#endregion
}
