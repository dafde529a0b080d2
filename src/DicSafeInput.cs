/*
 * Puts a value into a screen's parameter dictionary without throwing: makes the dictionary when it
 * is null and overwrites a key that is already there; Get reads one back, an empty string when
 * there is none.
 */
using System.Collections.Generic;

public class DicSafeInput
{
	public static Dictionary<string, string> Append( Dictionary<string, string> dic, string key, string value )
	{
		if ( dic == null )
		{
			dic = new Dictionary<string, string>();
		}
		dic[key] = value;
		return dic;
	}

	public static string Get( Dictionary<string, string> dic, string key )
	{
		string value;
		if ( dic != null && dic.TryGetValue( key, out value ) && value != null )
		{
			return value;
		}
		return string.Empty;
	}
}
