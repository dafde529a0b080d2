using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新規ユーザー登録通信 (トークンを送り、ゲームユーザーIDを受け取る).
/// </summary>
public class NewUserConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public NewUserConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
		{
				_mainConnection = mainConnection;
				_callback = callback;
				_kind = kind;
		}

		public override void GetData ()
		{
				Dictionary<string, string> parameter = new Dictionary<string, string> ();
				parameter [Tag.Token] = UserNetworkSaveData.GetInstance.GetUserToken ();
				SendData (string.Empty, parameter);
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.Token, DicSafeInput.Get (parameter, Tag.Token));
				string url = ConnectionManager.debugFlag ? URL.NewUser.Secondary : URL.NewUser.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
