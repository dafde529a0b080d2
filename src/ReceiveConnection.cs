/*
 * Claims one message-box entry by posting the game user ID and the entry's ID from the parameters;
 * GameConnection.Post chooses the server and returns the raw reply with this kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メッセージボックスの1件受け取り通信.
/// </summary>
public class ReceiveConnection : GameConnection
{
		public ReceiveConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.ID, DicSafeInput.Get (parameter, Tag.ID));
				Post (URL.Receive.Primary, URL.Receive.Secondary, form);
		}
}
