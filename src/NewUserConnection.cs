/*
 * Registers a new user by posting only the token from the parameter dictionary, without a game
 * user ID; GameConnection.Post picks the server and passes the reply on with this kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新規ユーザー登録通信 (トークンを送り、ゲームユーザーIDを受け取る).
/// </summary>
public class NewUserConnection : GameConnection
{
		public NewUserConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.Token, DicSafeInput.Get (parameter, Tag.Token));
				Post (URL.NewUser.Primary, URL.NewUser.Secondary, form);
		}
}
