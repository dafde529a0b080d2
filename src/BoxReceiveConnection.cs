using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メッセージボックスの一括受け取り通信 (id[] はカンマ区切りで渡す).
/// </summary>
public class BoxReceiveConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public BoxReceiveConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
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
				foreach (string id in DicSafeInput.Get (parameter, Tag.IdArray).Split (',')) {
						if (id != string.Empty) {
								form.AddField (Tag.IdArray, id);
						}
				}
				string url = ConnectionManager.debugFlag ? URL.BoxReceive.Secondary : URL.BoxReceive.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
