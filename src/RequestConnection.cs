/*
 * Asks a friend for a heart by posting the player's own game user ID plus the target's ID from the
 * parameters; the reply reaches the callback through GameConnection.Post, tagged with this
 * connection's kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 友達へのハートのおねだり通信.
/// </summary>
public class RequestConnection : GameConnection
{
		public RequestConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.RequestGameUserID, DicSafeInput.Get (parameter, Tag.RequestGameUserID));
				Post (URL.Request.Primary, URL.Request.Secondary, form);
		}
}
