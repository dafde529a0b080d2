/*
 * Posts the current game user ID to the heart-history endpoint through GameConnection.Post; the
 * reply comes back as raw text together with the kind given at construction, for the callback to
 * parse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自分が送ったハートの履歴取得通信 (最後に送った日付用).
/// </summary>
public class HeartConnection : GameConnection
{
		public HeartConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				Post (URL.Heart.Primary, URL.Heart.Secondary, form);
		}
}
