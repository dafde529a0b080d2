using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 友達へのハートのおねだり通信.
/// </summary>
public class RequestConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public RequestConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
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
				form.AddField (Tag.RequestGameUserID, DicSafeInput.Get (parameter, Tag.RequestGameUserID));
				string url = ConnectionManager.debugFlag ? URL.Request.Secondary : URL.Request.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
