using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログイン通信.
/// </summary>
public class LoginConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public LoginConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
		{
				_mainConnection = mainConnection;
				_callback = callback;
				_kind = kind;
		}

		public override void GetData ()
		{
				Dictionary<string, string> parameter = new Dictionary<string, string> ();
				parameter [Tag.Token] = UserNetworkSaveData.GetInstance.GetUserToken ();
				SendData (UserNetworkSaveData.GetInstance.GetGameUserId (), parameter);
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.Token, DicSafeInput.Get (parameter, Tag.Token));
				string url = ConnectionManager.debugFlag ? URL.Login.Secondary : URL.Login.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
