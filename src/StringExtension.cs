using UnityEngine;

/// <summary>
/// 文字列型拡張クラス.
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// ポップアップ.
    /// </summary>
    /// <param name="s"></param>
    public static void Popup(this string s)
    {
        Debug.Log(s);
    }

    public static void Bean(this DataMapper d) {

    }
}
