/*
 * Sends the finished game's score. GetData puts the current play score into a parameter map and
 * passes it, with the saved game user id, to SendData, which posts both as form fields to a
 * primary and a secondary URL.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム終了時のスコア送信通信 (GetData は今回のスコアを送る).
/// </summary>
public class ClearConnection : GameConnection
{
		public ClearConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void GetData ()
		{
				Dictionary<string, string> parameter = new Dictionary<string, string> ();
				// The score is stored as a string because the parameter map holds strings, and
				// SendData reads it back through DicSafeInput.
				parameter [Tag.Score] = GameResultWindow.PlayScore ().ToString ();
				SendData (UserNetworkSaveData.GetInstance.GetGameUserId (), parameter);
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.Score, DicSafeInput.Get (parameter, Tag.Score));
				Post (URL.Clear.Primary, URL.Clear.Secondary, form);
		}
}
