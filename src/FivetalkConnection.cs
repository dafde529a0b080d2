using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 5トークのユーザー情報と友達リストの更新通信.
/// </summary>
public class FivetalkConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public FivetalkConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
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
				string url = ConnectionManager.debugFlag ? URL.Fivetalk.Secondary : URL.Fivetalk.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
