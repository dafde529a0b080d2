using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 5トークの友達の招待通信.
/// </summary>
public class InviteConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public InviteConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
		{
				_mainConnection = mainConnection;
				_callback = callback;
				_kind = kind;
		}

		public override void GetData ()
		{
				SendData (UserNetworkSaveData.GetInstance.GetGameUserId (), new Dictionary<string, string> ());
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.InvitationID, DicSafeInput.Get (parameter, Tag.InvitationID));
				string url = ConnectionManager.debugFlag ? URL.Invite.Secondary : URL.Invite.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
