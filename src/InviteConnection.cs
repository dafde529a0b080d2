/*
 * Sends the game user ID and an invitation ID taken from the caller's parameter dictionary to the
 * invite endpoint; GameConnection.Post chooses the server and returns the reply tagged with this
 * connection's kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 5トークの友達の招待通信.
/// </summary>
public class InviteConnection : GameConnection
{
		public InviteConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.InvitationID, DicSafeInput.Get (parameter, Tag.InvitationID));
				Post (URL.Invite.Primary, URL.Invite.Secondary, form);
		}
}
