/*
 * Posts the game user ID and a token read from the parameter dictionary to the login endpoint;
 * GameConnection.Post picks the primary or secondary URL and passes on the raw reply with this
 * connection's kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログイン通信.
/// </summary>
public class LoginConnection : GameConnection
{
		public LoginConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.Token, DicSafeInput.Get (parameter, Tag.Token));
				Post (URL.Login.Primary, URL.Login.Secondary, form);
		}
}
