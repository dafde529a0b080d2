/*
 * Shared base of the game-server requests: each subclass builds a WWWForm in SendData and calls
 * Post, which forwards it to MainConnection and wraps the reply so the callback also receives the
 * kind fixed at construction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲームサーバーへの通信の共通部分: 結果を通信の種類と一緒に返す.
/// GetData は保存しているゲームユーザーIDで送る.
/// </summary>
public abstract class GameConnection : ConnectionBase
{
		private ConnectionManager.StateKind _kind;

		protected GameConnection (MainConnection mainConnection, Action<string, ConnectionManager.StateKind> callback, ConnectionManager.StateKind kind)
		{
				_mainConnection = mainConnection;
				_callback = callback;
				_kind = kind;
		}

		public override void GetData ()
		{
				SendData (UserNetworkSaveData.GetInstance.GetGameUserId (), new Dictionary<string, string> ());
		}

		/// <summary>
		/// フォームを送る (debugFlag なら開発サーバー).
		/// </summary>
		protected void Post (string primary, string secondary, WWWForm form)
		{
				// The lambda captures _kind, so every reply from this instance reports the same
				// kind, however many requests it sends.
				_mainConnection.Post (ConnectionManager.debugFlag ? secondary : primary, form, text => _callback (text, _kind));
		}
}
