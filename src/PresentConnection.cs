using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 友達へのハートのプレゼント通信 (おねだりへの返事なら request_id 付き).
/// </summary>
public class PresentConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public PresentConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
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
				form.AddField (Tag.PresentGameUserID, DicSafeInput.Get (parameter, Tag.PresentGameUserID));
				if (DicSafeInput.Get (parameter, Tag.PresentRequestID) != string.Empty) {
						form.AddField (Tag.PresentRequestID, DicSafeInput.Get (parameter, Tag.PresentRequestID));
				}
				string url = ConnectionManager.debugFlag ? URL.Present.Secondary : URL.Present.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
