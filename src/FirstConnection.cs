using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 起動時の設定 (ハート上限、回復時間など) の取得通信.
/// </summary>
public class FirstConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public FirstConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
		{
				_mainConnection = mainConnection;
				_callback = callback;
				_kind = kind;
		}

		public override void GetData ()
		{
				SendData (UserNetworkSaveData.GetInstance.GetGameUserId (), null);
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
#if UNITY_IPHONE
				form.AddField (Tag.Method, Tag.iOS);
#else
				form.AddField (Tag.Method, Tag.Android);
#endif
				if (!string.IsNullOrEmpty (game_user_id)) {
						form.AddField (Tag.GameUserID, game_user_id);
				}
				string url = ConnectionManager.debugFlag ? URL.First.Secondary : URL.First.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
