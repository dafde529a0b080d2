/*
 * Posts a heart present with the sender's game user ID, the recipient's ID from the parameters
 * and, when it answers a request, the request ID; GameConnection.Post sends it and tags the reply
 * with this kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 友達へのハートのプレゼント通信 (おねだりへの返事なら request_id 付き).
/// </summary>
public class PresentConnection : GameConnection
{
		public PresentConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
				: base (mainConnection, callback, kind)
		{
		}

		public override void SendData (string game_user_id, Dictionary<string, string> parameter)
		{
				WWWForm form = new WWWForm ();
				form.AddField (Tag.GameUserID, game_user_id);
				form.AddField (Tag.PresentGameUserID, DicSafeInput.Get (parameter, Tag.PresentGameUserID));
				// The request field is added only when the looked-up value isn't the empty string,
				// so a plain present leaves it out of the form.
				if (DicSafeInput.Get (parameter, Tag.PresentRequestID) != string.Empty) {
						form.AddField (Tag.PresentRequestID, DicSafeInput.Get (parameter, Tag.PresentRequestID));
				}
				Post (URL.Present.Primary, URL.Present.Secondary, form);
		}
}
