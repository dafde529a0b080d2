/*
 * Parses a login reply into a success string and an optional error. Deserialize reads the text
 * with MiniJSON and reads "success" with the base class's null-tolerant helper. It hands "error"
 * to ErrorMap, which accepts either a plain message or an object carrying game_user_id.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

[Serializable]
public class LoginDataMap : DataMapper
{
	/// <summary>
	/// データマップのキー
	/// </summary>
	public struct Key
	{
		public const string Success = "success";
		public const string Login   = "login";
		public const string Error   = "error";
	};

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
			/// Known error messages to compare against Result.
			/// </summary>
			public const string ValidationError   = "Validation rule required failed for game_user_id";
			public const string NotUser           = "not user";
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
				// A plain value such as "not user" becomes Result, and a null value leaves it
				// empty.
				if ( order != null )
				{
					Result = order.ToString();
				}

				return;
			}
			else if ( Result == string.Empty )
			{
				// Result is still empty at this point, so a dictionary always takes its
				// game_user_id entry, which is empty when absent.
				Result = TryParseToStringIgnoreNull(dict, Key.GameUserID);
				return;
			}
		}
	}
	
	// success
	public string Success;

	// error
	public ErrorMap Error;

	/**
	 * Constructor
	 **/
	public LoginDataMap()
	{
		initialization();
	}

	/**
	  * Contructor
	  **/
	public LoginDataMap(string json)
	{
		// Error stays null unless the reply has an error key, since initialization is not run
		// first.
		Deserialize(json);
	}

	/**
	 * Initialization/
	 **/
	protected override void initialization()
	{
		Success     = string.Empty;
		Error       = null;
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
		// A reply that isn't an object resets Success to empty and Error to null, and isExist
		// keeps its value.
		if ( dict == null )
		{
			initialization();
			return;
		}

		isExist = true;

		// A missing or null success value gives an empty string.
		Success = TryParseToStringIgnoreNull(dict, Key.Success);

		object obj;
		if ( dict.TryGetValue(Key.Error, out obj) )
		{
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
