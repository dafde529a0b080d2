using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 起動時の設定 (ハート上限、回復時間など) の取得通信.
/// </summary>
public class FirstConnection : GameConnection
{
		public FirstConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
#if UNITY_IPHONE
				form.AddField (Tag.Method, Tag.iOS);
#else
				form.AddField (Tag.Method, Tag.Android);
#endif
				if (!string.IsNullOrEmpty (game_user_id)) {
						form.AddField (Tag.GameUserID, game_user_id);
				}
				Post (URL.First.Primary, URL.First.Secondary, form);
		}
}
