/*
 * Base for JSON-to-object mappers. Subclasses implement Deserialize and IsExist. They read values
 * out of MiniJSON dictionaries through the static helpers here, so a missing key, a null value or
 * unparseable text falls back to a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

public abstract class DataMapper
{
	/// <summary>
	/// Subclasses set this to true in Deserialize once the JSON parses to an object, and IsExist
	/// returns it.
	/// </summary>
	protected bool isExist;

	/// <summary>
	/// Initialization this instance.
	/// </summary>
	protected abstract void initialization();

	/// <summary>
	/// Is the exist.
	/// </summary>
	public abstract bool IsExist();

	/// <summary>
	/// Deserialize the specified json.
	/// </summary>
	/// <param name="json">Json.</param>
	public abstract void Deserialize(string json);

	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public abstract string Serialize();

	/**
	 * コンストラクタ
	 **/
	protected DataMapper()
	{
	}

	// int型変換
	public static int TryParseToIntWithDefault(string str, int value)
	{
		int no;
		// Any exception yields the default, including one from a null or non-numeric string; for
		// example "12a" or "3.5" returns value.
		try
		{
			no = int.Parse(str, System.Globalization.NumberStyles.Integer);
		}
		catch (Exception)
		{
			no = value;
		}

		return no;
	}

	// int型変換
	public static int TryParseToIntWithDefault(Dictionary<string, object> aDictionary, string aKey, int number)
	{
		int returnNumber = number;

		object aObj;
		// A missing key or a null value keeps the default without parsing. Other values go through
		// ToString first, so a stored number 7 becomes "7" and parses.
		if (aDictionary.TryGetValue(aKey, out aObj) && aObj != null)
		{
			returnNumber = TryParseToIntWithDefault(aObj.ToString(), number);
		}

		return returnNumber;
	}

	/// <summary>
	/// Nullに強いToString
	/// </summary>
	public static string TryParseToStringIgnoreNull(Dictionary<string, object> aDictionary, string aKey)
	{
		string text = string.Empty;

		// 存在してnullでない場合に文字列に変換する
		object temp;
		if (aDictionary.TryGetValue(aKey, out temp) && temp != null)
		{
			text = temp.ToString();
		}

		return text;
	}

	// DateTime型変換
	public static DateTime TryParseStringToDate(string date, string format = "yyyy-MM-dd HH:mm:ss")
	{
		DateTime parsedDate;
		// Only FormatException is caught. Text that does not match format, such as a date written
		// with slashes against the default pattern, falls back to the current local time.
		try
		{
			parsedDate = DateTime.ParseExact(date, format, null);
		}
		catch (FormatException)
		{
			parsedDate = DateTime.Now;
		}

		return parsedDate;
	}

	/// <summary>
	/// Nullに強いDateTimeのTryParse (デフォルトは現在日時)
	/// </summary> 
	public static DateTime TryParseStringToDate(Dictionary<string, object> aDictionary, string aKey, string format = "yyyy-MM-dd HH:mm:ss")
	{
		// Starts at the current time, so a missing key or a null value returns now.
		DateTime aDate = DateTime.Now;

		// 存在してnullでない場合に変換する
		object temp;
		if (aDictionary.TryGetValue(aKey, out temp) && temp != null)
		{
			aDate = TryParseStringToDate(temp.ToString(), format);
		}

		return aDate;
	}
}
