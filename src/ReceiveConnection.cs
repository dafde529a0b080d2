using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メッセージボックスの1件受け取り通信.
/// </summary>
public class ReceiveConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public ReceiveConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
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
				form.AddField (Tag.ID, DicSafeInput.Get (parameter, Tag.ID));
				string url = ConnectionManager.debugFlag ? URL.Receive.Secondary : URL.Receive.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
