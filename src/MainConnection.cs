/*
 * Runs each POST as a coroutine on this MonoBehaviour. Once the WWW request completes, it calls
 * back with either the response body or a small JSON error built from the WWW error text, so
 * callers get one string to parse in both cases.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// WWW による通信の実行.
/// フォームを URL に POST し、終わるまで待ち、結果の文字列 (失敗ならエラーの JSON) をコールバックに渡す.
/// </summary>
public class MainConnection : MonoBehaviour
{
		/// <summary>
		/// フォームを URL に送る.
		/// </summary>
		public void Post (string url, WWWForm form, Action<string> callback)
		{
				// Each call starts its own coroutine, so requests overlap and their callbacks fire
				// in completion order; deactivating or destroying this GameObject stops them
				// before the callback runs.
				StartCoroutine (Request (url, form, callback));
		}

		private IEnumerator Request (string url, WWWForm form, Action<string> callback)
		{
				Log.D ("MainConnection - " + url);
				WWW www = new WWW (url, form);
				yield return www;

				string result = string.IsNullOrEmpty (www.error) ? www.text : OriginalError (www.error);
				Log.D ("MainConnection - result : " + result);
				callback (result);
		}

		/// <summary>
		/// エラーを管理用に整形 ( {"error":{"www_error":"404"}} ).
		/// </summary>
		private string OriginalError (string aError)
		{
				string error = "{\"" + ConnectionBase.Tag.Error + "\":{\"" + ConnectionBase.Tag.ErrorWWW + "\":";
				// 404 is tested before 500, so an error text containing both maps to 404; any
				// other text becomes the generic failure message.
				if (aError.Contains (ConnectionBase.Tag.Error404)) {
						error += "\"" + ConnectionBase.Tag.Error404 + "\" }}";
				} else if (aError.Contains (ConnectionBase.Tag.Error500)) {
						error += "\"" + ConnectionBase.Tag.Error500 + "\" }}";
				} else {
						error += "\"www is failed\" }}";
				}
				return error;
		}
}
