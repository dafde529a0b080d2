/*
 * Posts the current game user ID to the Fivetalk endpoint through GameConnection.Post, which picks
 * the primary or secondary URL and hands the raw reply to the callback together with this
 * connection's kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 5トークのユーザー情報と友達リストの更新通信.
/// </summary>
public class FivetalkConnection : GameConnection
{
		public FivetalkConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				Post (URL.Fivetalk.Primary, URL.Fivetalk.Secondary, form);
		}
}
