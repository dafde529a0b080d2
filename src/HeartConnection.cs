using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自分が送ったハートの履歴取得通信 (最後に送った日付用).
/// </summary>
public class HeartConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public HeartConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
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
				string url = ConnectionManager.debugFlag ? URL.Heart.Secondary : URL.Heart.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
