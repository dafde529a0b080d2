/*
 * Sends the batch message-box receive request. The comma-separated id list in the parameters
 * becomes one repeated IdArray form field per id, and it is posted with the game user id to a
 * primary and a secondary URL.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メッセージボックスの一括受け取り通信 (id[] はカンマ区切りで渡す).
/// </summary>
public class BoxReceiveConnection : GameConnection
{
		public BoxReceiveConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				// Empty entries are skipped, so "3,,5," sends only 3 and 5, and an empty string
				// sends no id field at all.
				foreach (string id in DicSafeInput.Get (parameter, Tag.IdArray).Split (',')) {
						if (id != string.Empty) {
								form.AddField (Tag.IdArray, id);
						}
				}
				Post (URL.BoxReceive.Primary, URL.BoxReceive.Secondary, form);
		}
}
