/*
 * Today's date in the form the last heart-send dates are kept in (Define.Date.yyyyMMdd), so a
 * plain string compare tells whether a heart was already sent today.
 */
using System;

public class DateClass
{
	public static string GetTodayDate()
	{
		return DateTime.Now.ToString( Define.Date.yyyyMMdd );
	}
}
