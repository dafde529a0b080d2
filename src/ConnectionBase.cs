/*
 * An abstract base for server exchanges. It gathers the key strings used in request parameters and
 * response data, plus endpoint addresses built at compile time from a scheme, a host, an API path,
 * an action segment and a shared file name. Each endpoint has a Secondary form on the Debug host
 * and a Primary form on the Master host. Subclasses implement GetData and SendData, sharing a
 * MainConnection field and a callback that reports a string with a ConnectionManager.StateKind.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 通信のベースクラス.
/// </summary>
public abstract class ConnectionBase
{
		/// <summary>
		/// 通信のキー.
		/// </summary>
		public struct Tag
		{
				/// <summary>
				/// Every key is a const, so its literal value is copied into each caller at compile
				/// time, and changing one means rebuilding every user.
				/// </summary>
				public const string Error = "error";
				public const string Success = "success";

				public const string ImageURL = "image_url";
				public const string DisplayName = "display_name";

				/// <summary>
				/// ErrorWWW, Error404 and Error500 are error tags stored as strings, and the last
				/// two carry HTTP status codes as text.
				/// </summary>
				public const string ErrorWWW = "www_error";
				public const string Error404 = "404";
				public const string Error500 = "500";

				public const string UrlParameter = "url_parameter";
				public const string HtmlPath = "html_path";

				public const string Gem = "gem";
				public const string Reason = "reason";
				public const string Coin = "coin";
				public const string Score = "score";
				public const string Career = "career";
				public const string HEART = "heart";

				public const string DatabaseName = "database_name";
				public const string FiveTalkUser = "five_talk_user";
				public const string FiveTalkUserID = "five_talk_user_id";
				public const string FiveTalkAddress = "five_talk_address";
				public const string FiveTalkDisplayName = "five_talk_display_name";
				public const string FiveTalkImageURL = "five_talk_image_url";

				public const string RecoveryHeartTime = "recovery_heart_time";
				public const string HeartCount = "heart_count";
				public const string MaxHeart = "max_heart";
				public const string Token = "token";
				public const string UserID = "user_id";

				/// <summary>
				/// IdArray ends in [], a common form-field convention for sending several values
				/// under one name, while ID is the single-value key.
				/// </summary>
				public const string IdArray = "id[]";
				public const string ID = "id";
				public const string Received = "received";
				public const string Number = "number";

				public const string Box = "box";
				public const string List = "list";
				public const string PresentAt = "present_at";

				public const string ItemID = "item_id";

				public const string PresentGameUserID = "present_game_user_id";
				public const string PresentDate = "present_date";

				public const string RequestUserID = "request_user_id";
				public const string RequestGameUserID = "request_game_user_id";
				public const string RequestDate = "request_date";
				/// <summary>
				/// PresentRequestID and HeartRequestID hold the same string, so either name reads
				/// or writes the same field.
				/// </summary>
				public const string PresentRequestID = "request_id";
				public const string HeartRequestID = "request_id";

				public const string GameName = "game_name";
				public const string GameUserID = "game_user_id";

				/// <summary>
				/// PresentUserID repeats PresentGameUserID's value, and FriendDisplayName and
				/// FriendImageURL below repeat two display-name and image-URL keys from the earlier
				/// group, so each pair is interchangeable.
				/// </summary>
				public const string PresentUserID = "present_game_user_id";

				public const string Receive = "receive";
				public const string InvitationID = "invitation_five_talk_user_id";
				public const string InvitationAt = "invitation_at";
				public const string FriendDisplayName = "five_talk_display_name";
				public const string FriendImageURL = "five_talk_image_url";
				public const string AdvertisingID = "advertising_id";
				public const string AdvertisingAt = "advertising_at";
				public const string RequestAt = "request_at";
				public const string RequestFlag = "request_flag";
				public const string FriendUserID = "follower_five_talk_user_id";
				public const string WasPresent = "was_present";
				public const string MessageTypePresent = "present";
				public const string MessageTypeInvitation = "invitation";
				public const string MessageTypeAdvert = "advertising";
				public const string MessageTypeRequest = "request";
				public const string WeekID = "week_id";
				public const string Fluctuation = "fluctuation";
				public const string UpdatedAt = "updated_at";
				public const string JoinedAt = "joined_at";
				/// <summary>
				/// Android and iOS keep their platform capitalization, unlike the lower-case
				/// snake_case keys around them.
				/// </summary>
				public const string Android = "Android";
				public const string iOS = "iOS";
				public const string Method = "method";
		}

		/// <summary>
		/// URL.
		/// </summary>
		public struct URL
		{
				/// <summary>
				/// Http already includes the :// separator, so a host follows it directly and each
				/// path piece starts with its own slash.
				/// </summary>
				public const string Http = "https://";
				public const string Domain = "gamestudio.example";
				public const string Master = "games.gamestudio.example";
				public const string Debug = "dev.gamestudio.example";
				public const string Api = "/common/api";
				/// <summary>
				/// Prefix is the last segment of every API endpoint; for example, First.Primary
				/// joins Http, Master, Api, the boot segment and Prefix in that order.
				/// </summary>
				public const string Prefix = "pastelius.json";

				/// <summary>
				/// Image is one complete literal rather than a composition of the parts above, so
				/// editing Http or Master leaves it unchanged.
				/// </summary>
				public const string Image = "https://games.gamestudio.example/pastelius/icon/icon.png";

				public struct First
				{
						/// <summary>
						/// Each nested struct has this pair: the two values differ only in host, so
						/// choosing Secondary or Primary selects the environment while the path
						/// stays the same.
						/// </summary>
						public const string Secondary = Http + Debug + Api + "/boot/" + Prefix;
						public const string Primary = Http + Master + Api + "/boot/" + Prefix;
				}

				public struct NewUser
				{
						public const string Secondary = Http + Debug + Api + "/new/" + Prefix;
						public const string Primary = Http + Master + Api + "/new/" + Prefix;
				}
		
				public struct Login
				{
						public const string Secondary = Http + Debug + Api + "/login/" + Prefix;
						public const string Primary = Http + Master + Api + "/login/" + Prefix;
				}

				public struct Ranking
				{
						public const string Secondary = Http + Debug + Api + "/ranking/" + Prefix;
						public const string Primary = Http + Master + Api + "/ranking/" + Prefix;
				}

				public struct Fivetalk
				{
						/// <summary>
						/// This struct's addresses use the update segment, and Message, Invite and
						/// BoxReceive also use segments that differ from their struct names, so
						/// read the path rather than the name.
						/// </summary>
						public const string Secondary = Http + Debug + Api + "/update/" + Prefix;
						public const string Primary = Http + Master + Api + "/update/" + Prefix;
				}

				public struct Heart
				{
						public const string Secondary = Http + Debug + Api + "/heart/" + Prefix;
						public const string Primary = Http + Master + Api + "/heart/" + Prefix;
				}

				public struct Message
				{
						public const string Secondary = Http + Debug + Api + "/list/" + Prefix;
						public const string Primary = Http + Master + Api + "/list/" + Prefix;
				}

				public struct Request
				{
						public const string Secondary = Http + Debug + Api + "/request/" + Prefix;
						public const string Primary = Http + Master + Api + "/request/" + Prefix;
				}

				public struct Present
				{
						public const string Secondary = Http + Debug + Api + "/present/" + Prefix;
						public const string Primary = Http + Master + Api + "/present/" + Prefix;
				}

				public struct Receive
				{
						public const string Secondary = Http + Debug + Api + "/receive/" + Prefix;
						public const string Primary = Http + Master + Api + "/receive/" + Prefix;
				}

				public struct Clear
				{
						public const string Secondary = Http + Debug + Api + "/clear/" + Prefix;
						public const string Primary = Http + Master + Api + "/clear/" + Prefix;
				}

				public struct Invite
				{
						public const string Secondary = Http + Debug + Api + "/invitation/" + Prefix;
						public const string Primary = Http + Master + Api + "/invitation/" + Prefix;
				}

				public struct Param
				{
						/// <summary>
						/// Param leaves out both Api and Prefix and ends in a slash, so it forms a
						/// base path that more can be appended to.
						/// </summary>
						public const string Secondary = Http + Debug + "/pastelius/lp/";
						public const string Primary = Http + Master + "/pastelius/lp/";
				}

				public struct BoxReceive
				{
						public const string Secondary = Http + Debug + Api + "/box/" + Prefix;
						public const string Primary = Http + Master + Api + "/box/" + Prefix;
				}
		}

		/// <summary>
		/// This class never assigns the connection; only subclasses can set it before use.
		/// </summary>
		protected MainConnection _mainConnection;
		/// <summary>
		/// Receives a string together with a state; this class leaves it null, so whatever reports
		/// a result must store it first.
		/// </summary>
		protected Action<string, ConnectionManager.StateKind> _callback;

		/// <summary>
		/// It takes no arguments, so a subclass's request inputs come from its own fields.
		/// </summary>
		public abstract void GetData ();

		/// <summary>
		/// The parameter dictionary maps key strings, such as those in Tag, to values for the given
		/// game_user_id.
		/// </summary>
		public abstract void SendData (string game_user_id, Dictionary<string, string> parameter);
}
