/*
 * Turns a server JSON reply into a user record, a list of address entries and an error, each held
 * by its own nested map class. Deserialize parses the text with MiniJSON and, for each top-level
 * key present, builds the matching nested map from that sub-value. The nested maps read their
 * fields with the base class's null-tolerant string helper. Keys absent from the JSON leave the
 * matching field untouched, so on an instance built from JSON they stay null. Every field value
 * stays a string, including the joined timestamp.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

[Serializable]
public class FivetalkDataMap : DataMapper
{
	/// <summary>
	/// データマップのキー
	/// </summary>
	public struct Key
	{
		/// <summary>
		/// Top-level keys looked up by Deserialize.
		/// </summary>
		public const string FivetalkUser    = "five_talk_user";
		public const string FivetalkAddress = "five_talk_address";
		public const string Error           = "error";
	};

	/// <summary>
	/// USER
	/// </summary>
	[Serializable]
	public class UserMap
	{
		/// <summary>
		/// Keys of user
		/// </summary>
		public struct Key
		{
			public const string UserID 		= "user_id";
			public const string DisplayName = "display_name";
			public const string ImageUrl 	= "image_url";
			public const string JoinedAt 	= "joined_at";
		};

		/// <summary>
		/// UserID
		/// </summary>
		public string UserID;

		/// <summary>
		/// DisplayName
		/// </summary>
		public string DisplayName;

		/// <summary>
		/// ImageUrl
		/// </summary>
		public string ImageUrl;

		/// <summary>
		/// Joined date.
		/// </summary>
		public string JoinedAt;

		/// <summary>
		/// Constructor
		/// </summary>
		public UserMap()
		{
			// The parameterless form starts every field as an empty string, unlike the JSON form
			// below.
			UserID = DisplayName = ImageUrl = JoinedAt = string.Empty;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="order">JSON</param>
		public UserMap(object order)
		{
			Dictionary<string,object> dict = order as Dictionary<string,object>;
			// A non-dictionary value returns before any assignment, which leaves all four fields
			// null rather than empty.
			if ( dict == null ) {
				return;
			}

			// Each missing or null key becomes an empty string.
			UserID			= TryParseToStringIgnoreNull(dict, Key.UserID);
			DisplayName		= TryParseToStringIgnoreNull(dict, Key.DisplayName);
			ImageUrl		= TryParseToStringIgnoreNull(dict, Key.ImageUrl);
			JoinedAt		= TryParseToStringIgnoreNull(dict, Key.JoinedAt);
		}
	}

	/// <summary>
	/// ADDRESS
	/// </summary>
	[Serializable]
	public class AddressMap
	{
		/// <summary>
		/// Keys of address
		/// </summary>
		public struct Key
		{
			public const string FollowerFivetalkUserID 	= "follower_five_talk_user_id";
			public const string FivetalkDisplayName		= "five_talk_display_name";
			public const string FivetalkImageUrl 		= "five_talk_image_url";
			public const string JoinedAt 				= "joined_at";
			public const string GameUserID 				= "game_user_id";
		};

		/// <summary>
		/// FivetalkDisplayName
		/// </summary>
		public string FivetalkDisplayName;

		/// <summary>
		/// FollowerFivetalkUserID
		/// </summary>
		public string FollowerFivetalkUserID;

		/// <summary>
		/// FivetalkImageUrl
		/// </summary>
		public string FivetalkImageUrl;

		/// <summary>
		/// Joined date.
		/// </summary>
		public string JoinedAt;

		/// <summary>
		/// GameUserID
		/// </summary>
		public string GameUserID;

		/// <summary>
		/// Constructor
		/// </summary>
		public AddressMap()
		{
			FollowerFivetalkUserID = FivetalkDisplayName = FivetalkImageUrl = JoinedAt = GameUserID = string.Empty;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="order">JSON</param>
		public AddressMap(object order)
		{
			Dictionary<string,object> dict = order as Dictionary<string,object>;
			// As with UserMap, a non-dictionary element yields an entry whose fields are all null.
			if ( dict == null ) {
				return;
			}

			FollowerFivetalkUserID  = TryParseToStringIgnoreNull(dict, Key.FollowerFivetalkUserID);
			FivetalkDisplayName     = TryParseToStringIgnoreNull(dict, Key.FivetalkDisplayName);
			FivetalkImageUrl        = TryParseToStringIgnoreNull(dict, Key.FivetalkImageUrl);
			JoinedAt                = TryParseToStringIgnoreNull(dict, Key.JoinedAt);
			GameUserID              = TryParseToStringIgnoreNull(dict, Key.GameUserID);
		}
	}

	/// <summary>
	/// ERROR
	/// </summary>
	[Serializable]
	public class ErrorMap
	{
		/// <summary>
		/// Keys of error
		/// </summary>
		public struct Key
		{
			public const string GameUserID 	= "game_user_id";
		};

		/// <summary>
		/// Reason
		/// </summary>
		public struct Reason
		{
			/// <summary>
			/// Messages the server may send as the error value; compare Result against these.
			/// </summary>
			public const string ValidationError   = "Validation rule required failed for game_user_id";
			public const string NotFivetalkUser   = "not five talk user";
		};

		/// <summary>
		/// Result
		/// </summary>
		public string Result;

		/// <summary>
		/// Constructor
		/// </summary>
		public ErrorMap()
		{
			Result = string.Empty;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ErrorMap(object order)
		{
			Result = string.Empty;

			Dictionary<string,object> dict = order as Dictionary<string,object>;
			if ( dict == null )
			{
				// A plain value such as "not five talk user" becomes Result directly, and a null
				// value leaves it empty.
				if ( order != null )
				{
					Result = order.ToString();
				}

				return;
			}
			else if ( Result == string.Empty )
			{
				// Result was just set to empty, so this branch always runs for a dictionary and
				// takes the game_user_id entry, which is empty if absent.
				Result = TryParseToStringIgnoreNull(dict, Key.GameUserID);
				return;
			}
		}
	}

	// USER
	public UserMap User;

	// ADDRESS
	public System.Collections.Generic.List<AddressMap> Address;

	// ERROR
	public ErrorMap Error;

	/**
	 * Constructor
	 **/
	public FivetalkDataMap()
	{
		// Nulls all three fields and leaves isExist false.
		initialization();
	}

	/**
	  * Contructor
	  **/
	public FivetalkDataMap(string json)
	{
		// Does not call initialization, so fields not found in the JSON keep their default null.
		Deserialize(json);
	}

	/**
	 * Initialization/
	 **/
	protected override void initialization()
	{
		User               = null;
		Address            = null;
		Error              = null;
	}

	/**
	 * Exist
	 **/
	override public bool IsExist()
	{
		return (isExist);
	}

	/**
	 * Deserialize
	 **/
	override public void Deserialize(string json)
	{
		Dictionary<string,object> dict = Json.Deserialize(json) as Dictionary<string,object>;
		// Anything that does not come back as a dictionary, such as a top-level array, resets the
		// three fields and returns, and isExist keeps its value.
		if ( dict == null )
		{
			initialization();
			return;
		}

		// Set before any field is read, so IsExist is true even when none of the three keys are
		// present.
		isExist = true;

		object obj;
		// A present value that is null or not a dictionary still creates a UserMap, with null
		// fields.
		if ( dict.TryGetValue(Key.FivetalkUser, out obj) ) {
			User = new UserMap(obj);
		}

		if ( dict.TryGetValue(Key.FivetalkAddress, out obj) ) {
			// A value that isn't a list counts as empty, so Address becomes an empty list rather
			// than null.
			List<object> data = obj as List<object> ?? new List<object>();

			Address = new List<AddressMap>();
			// Entries keep JSON order, and each element becomes one AddressMap even if it is not
			// an object.
			for ( int index = 0 ; index < data.Count ; ++index ) {
				AddressMap addr = new AddressMap(data[index]);
				Address.Add(addr);
			}
		}

		// ErrorMap handles both a plain message and an object carrying game_user_id.
		if ( dict.TryGetValue(Key.Error, out obj) ) {
			Error = new ErrorMap(obj);
		}
	}

	/**
	 * Serialize
	 **/
	override public string Serialize()
	{
		string serialized = "Unimplemented";
		return serialized;
	}
}
