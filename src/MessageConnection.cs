/*
 * Posts the current game user ID to the message-list endpoint through GameConnection.Post, which
 * picks the server and hands back the raw reply tagged with this connection's kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メッセージボックスのリスト取得通信.
/// </summary>
public class MessageConnection : GameConnection
{
		public MessageConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				Post (URL.Message.Primary, URL.Message.Secondary, form);
		}
}
