/*
 * Parses a JSON reply holding an "invitation" array into a list of InvitationMap entries, each
 * with its fields kept as strings. Deserialize uses MiniJSON and the base class's null-tolerant
 * string reader. It sets the existence flag once the top level is an object.
 */
using System.Collections.Generic;
using MiniJSON;

public class InviteListDataMap : DataMapper
{
	/// <summary>
	/// データマップのキー
	/// </summary>
	public struct Key
	{
		public const string Invitation       = "invitation";
		public const string Error            = "error";
	};

	public class InvitationMap
	{
		public struct Key
		{
			public const string InvitationID = "invitation_id";
			public const string ID           = "id";
			public const string ItemID       = "item_id";
			public const string Number       = "number";
			public const string InvitationAt = "invitation_at";
		}

		/// <summary>
		/// Setters are private, so values only come from the constructors.
		/// </summary>
		public string InvitationID { get; private set; }
		public string ID    { get; private set; }
		public string ItemID     { get; private set; }
		public string Number  { get; private set; }
		public string InvitationAt { get; private set; }

		public InvitationMap()
		{
			// One shared empty string, so the parameterless form has no null fields.
			string textInit = string.Empty;

			InvitationAt = textInit;
			Number       = textInit;
			ItemID       = textInit;
			ID           = textInit;
			InvitationID = textInit;
		}

		public InvitationMap(object order)
		{
			var dict = order as Dictionary<string,object>;
			// A non-dictionary element leaves all five properties null.
			if ( dict == null ) {
				return;
			}

			InvitationID      = TryParseToStringIgnoreNull(dict, Key.InvitationID);
			ID                = TryParseToStringIgnoreNull(dict, Key.ID);
			ItemID            = TryParseToStringIgnoreNull(dict, Key.ItemID);
			// Kept as text; convert with DataMapper.TryParseToIntWithDefault when a number is
			// needed.
			Number            = TryParseToStringIgnoreNull(dict, Key.Number);
			InvitationAt      = TryParseToStringIgnoreNull(dict, Key.InvitationAt);
		}
	}

	/// <summary>
	/// Stays null until Deserialize finds the invitation key, since initialization does nothing.
	/// </summary>
	public List<InvitationMap> Invitation { get; private set; }

	/**
	 * Constructor
	 **/
	public InviteListDataMap()
	{
		initialization();
	}

	/**
	  * Contructor
	  **/
	public InviteListDataMap(string json)
	{
		Deserialize(json);
	}

	/**
	 * Initialization/
	 **/
	protected override void initialization()
	{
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
		// A top-level value that isn't a dictionary returns without touching Invitation.
		if ( dict == null )
		{
			initialization();
			return;
		}

		// Set even when the invitation key is absent.
		isExist = true;

		object obj;
		if ( dict.TryGetValue(Key.Invitation, out obj) ) {
			List<object> data = obj as List<object>;
			
			Invitation = new List<InvitationMap>();
			// Builds one InvitationMap per array element, in array order.
			for ( int index = 0 ; index < data.Count ; ++index ) {
				InvitationMap account = new InvitationMap(data[index]);
				Invitation.Add(account);
			}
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
