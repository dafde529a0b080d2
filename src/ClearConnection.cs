using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム終了時のスコア送信通信 (GetData は今回のスコアを送る).
/// </summary>
public class ClearConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		public ClearConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
		{
				_mainConnection = mainConnection;
				_callback = callback;
				_kind = kind;
		}

		public override void GetData ()
		{
				Dictionary<string, string> parameter = new Dictionary<string, string> ();
				parameter [Tag.Score] = Scoring.Score.ToString ();
				SendData (UserNetworkSaveData.GetInstance.GetGameUserId (), parameter);
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.Score, DicSafeInput.Get (parameter, Tag.Score));
				string url = ConnectionManager.debugFlag ? URL.Clear.Secondary : URL.Clear.Primary;
				_mainConnection.Post (url, form, text => _callback (text, _kind));
		}
}
