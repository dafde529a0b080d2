/*
 * Sends login, ranking and update requests as GET URLs and hands each reply string to a callback,
 * wrapped in a data-map object. Each public method chooses its endpoint from
 * ConnectionManager.debugFlag, puts its arguments in a dictionary and starts a coroutine. That
 * coroutine builds the query with CreateFormUrl, sends it with the cached Basic-auth headers from
 * QuasaNoHeaders and waits in ResponseCheckForTimeOutWWW. A timeout becomes a JSON error string,
 * and a transport error is passed on as its raw text, so success, error and timeout all end in one
 * callback call.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;
using System.Text;
using UnityEngine;

public class NetTest : MonoBehaviour
{
	#region 定数

	/// <summary>
	/// Sample reply bodies. They cover a user with an address list, an error whose value is a
	/// string, an error whose value is a per-field object, a null my_ranking_score, a ranking keyed
	/// by position plus my_ranking_score, and a list reply in which every section carries an error.
	/// </summary>
	private const string testResult = "{\"five_talk_user\":{\"user_id\":\"user.sample01\",\"display_name\":\"Player01\",\"image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample01\",\"joined_at\":1427448083},\"five_talk_address\":[{\"follower_five_talk_user_id\":\"user.sample02\",\"five_talk_display_name\":\"Player02\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample02\",\"joined_at\":null,\"game_user_id\":\"20150327102200BBDvZjmh\"},{\"follower_five_talk_user_id\":\"user.sample03\",\"five_talk_display_name\":\"Player03\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample03\",\"joined_at\":null,\"game_user_id\":\"20150325143318Y01Vp1tX\"},{\"follower_five_talk_user_id\":\"user.sample04\",\"five_talk_display_name\":\"Player04\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample04\",\"joined_at\":null,\"game_user_id\":null},{\"follower_five_talk_user_id\":\"user.sample05\",\"five_talk_display_name\":\"Player05\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample05\",\"joined_at\":null,\"game_user_id\":null},{\"follower_five_talk_user_id\":\"user.sample06\",\"five_talk_display_name\":\"Player06\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample06\",\"joined_at\":null,\"game_user_id\":null},{\"follower_five_talk_user_id\":\"user.sample07\",\"five_talk_display_name\":\"Player07\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample07\",\"joined_at\":null,\"game_user_id\":null},{\"follower_five_talk_user_id\":\"user.sample08\",\"five_talk_display_name\":\"Player08\",\"five_talk_image_url\":null,\"joined_at\":null,\"game_user_id\":null},{\"follower_five_talk_user_id\":\"user.sample09\",\"five_talk_display_name\":\"Player09\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample09\",\"joined_at\":null,\"game_user_id\":\"20150130132710GYVmdp6f\"},{\"follower_five_talk_user_id\":\"user.sample10\",\"five_talk_display_name\":\"iOSPlayer01\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample10\",\"joined_at\":null,\"game_user_id\":\"20150330153604gs21V3yD\"},{\"follower_five_talk_user_id\":\"user.sample11\",\"five_talk_display_name\":\"SC-02C\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample11\",\"joined_at\":null,\"game_user_id\":\"20150320135324sXUTMvsJ\"},{\"follower_five_talk_user_id\":\"user.sample12\",\"five_talk_display_name\":\"Isw11f\\u30c7\\u30d0\\u30c3\\u30b0\\uff83\\uff9e\\uff8a\\uff9e\\uff6f\\uff78\\uff9e\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample12\",\"joined_at\":null,\"game_user_id\":\"20150226175515QaBa4MYE\"},{\"follower_five_talk_user_id\":\"user.sample13\",\"five_talk_display_name\":\"Player13\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample13\",\"joined_at\":null,\"game_user_id\":\"20150325163507HrCLdRqj\"},{\"follower_five_talk_user_id\":\"user.sample14\",\"five_talk_display_name\":\"Player14\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample14\",\"joined_at\":null,\"game_user_id\":\"20150327202358yEL8OMoc\"},{\"follower_five_talk_user_id\":\"user.sample15\",\"five_talk_display_name\":\"iP5\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample15\",\"joined_at\":null,\"game_user_id\":\"20150319094952PKJALVJD\"},{\"follower_five_talk_user_id\":\"user.sample16\",\"five_talk_display_name\":\"Player16\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample16\",\"joined_at\":null,\"game_user_id\":\"20150320170130jEI57z5b\"},{\"follower_five_talk_user_id\":\"user.sample17\",\"five_talk_display_name\":\"Player17\",\"five_talk_image_url\":null,\"joined_at\":null,\"game_user_id\":null},{\"follower_five_talk_user_id\":\"user.sample18\",\"five_talk_display_name\":\"ip4s\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample18\",\"joined_at\":null,\"game_user_id\":\"20150327145108UyLpEten\"}]}";

	private const string error1 = "{\"error\":\"not five talk user\"}";

	private const string error2 = "{\"error\":{\"game_user_id\": \"Validation rule required failed for game_user_id\"}}";
	
	private const string error3 = "{\"my_ranking_score\": null}";
	
	private const string ranking1 = "{\"0\":{\"game_user_id\":\"20150325143318Y01Vp1tX\",\"week_id\":\"14\",\"score\":\"39062\",\"updated_at\":\"2015-03-30 17:17:30\",\"five_talk_user_id\":\"user.sample03\",\"five_talk_display_name\":\"Player03\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample03\"},\"1\":{\"game_user_id\":\"20150226175515QaBa4MYE\",\"week_id\":\"14\",\"score\":\"12305\",\"updated_at\":\"2015-03-30 11:39:45\",\"five_talk_user_id\":\"user.sample12\",\"five_talk_display_name\":\"Isw11f\\u30c7\\u30d0\\u30c3\\u30b0\\uff83\\uff9e\\uff8a\\uff9e\\uff6f\\uff78\\uff9e\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample12\"},\"2\":{\"game_user_id\":\"20150330153604gs21V3yD\",\"week_id\":\"14\",\"score\":\"7220\",\"updated_at\":\"2015-03-30 18:30:45\",\"five_talk_user_id\":\"user.sample10\",\"five_talk_display_name\":\"iOSPlayer01\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample10\"},\"my_ranking_score\":{\"game_user_id\":\"201503301548043cV7vGP5\",\"week_id\":\"14\",\"score\":\"8360\",\"updated_at\":\"2015-03-30 17:27:11\",\"five_talk_user_id\":\"user.sample01\",\"five_talk_display_name\":\"Player01\",\"five_talk_image_url\":\"https:\\/\\/5talk.jp\\/data\\/v1\\/profile_avatar\\/?user=user.sample01\"}}";

	private const string listResult1 = "{\"present\":{\"error\":{\"game_user_id\":\"There is no list\"}} ,\"request\":{\"error\":{\"game_user_id\":\"There is no list\"}} ,\"advertising\":{\"error\":{\"game_user_id\":\"There is no list\"}} ,\"invitation\":{\"error\":{\"game_user_id\":\"There is no list\"}}}";

	#endregion

	#region サーバー疎通用

	/// <summary>
	/// Read only in QuasaNoHeaders, where they are joined as id:pass for the Authorization header.
	/// </summary>
	private const string high_id = "YOUR_API_USER";
	private const string high_pass = "YOUR_API_PASSWORD";

	/// <summary>
	/// Measured with Time.time, which follows Time.timeScale, so a slowed or paused game stretches
	/// the real wait.
	/// </summary>
	private const float timeOut = 5.0f;

	/// <summary>
	/// Elapsed wait of the latest request. This one field is shared by every request and reset at
	/// the start of each wait.
	/// </summary>
	private float _waitingTime;

	private void Start()
	{
		Debug.Log("Start");
	}

	/// <summary>
	/// The three counts are boxed ints, which CreateFormUrl writes as numbers, while the ID is
	/// written as a string. The method returns at once, and aCallback runs later from the
	/// coroutine.
	/// </summary>
	public void Login(string aGameUserID, int gem, int coin, int heart, Action<LoginDataMap> aCallback)
	{
		string url = ConnectionManager.debugFlag ? "https://dev.game-api.example/common/api/login/pastelius.json" :
                                               "https://game-api.example/common/api/login/pastelius.json";
		IDictionary<string, object> form = new Dictionary<string, object>();
		form.Add("game_user_id", aGameUserID);
		form.Add("gem", gem);
		form.Add("coin", coin);
		form.Add("heart", heart);
		StartCoroutine(RequestLogin(url, form, aCallback));
	}

	private IEnumerator RequestLogin(string aUrl, System.Collections.Generic.IDictionary<string, object> keyData, Action<LoginDataMap> aCallback)
	{
		// Every public method here passes a filled dictionary. A null one would send the bare URL
		// with no query.
		string url = ( keyData != null ) ? CreateFormUrl(aUrl, keyData) : aUrl;
		WWW www = new WWW(url, null, QuasaNoHeaders);
		// Waits in a child coroutine until the request finishes or timeOut passes. Nothing here
		// stops the request on timeout; the coroutine simply stops waiting.
		yield return StartCoroutine(ResponseCheckForTimeOutWWW(www, timeOut));

		string result = !www.isDone ? OriginalError( "timeout" ) : ( www.error == null ) ? www.text : www.error;
		// The map receives whichever string came out above, so callers must look inside it for an
		// error rather than expect a separate failure path.
		LoginDataMap loginDataMap = new LoginDataMap(result);
		aCallback(loginDataMap);
	}

	/// <summary>
	/// Same flow as Login but sends only game_user_id; the reply is wrapped in RankingDataMap.
	/// </summary>
	public void Ranking(string aGameUserID, Action<RankingDataMap> aCallback)
	{
		string url = ConnectionManager.debugFlag ? "https://dev.game-api.example/common/api/ranking/pastelius.json" :
                                               "https://game-api.example/common/api/ranking/pastelius.json";
		IDictionary<string, object> form = new Dictionary<string, object>();
		form.Add("game_user_id", aGameUserID);
		StartCoroutine(RequestRanking(url, form, aCallback));
	}

	private IEnumerator RequestRanking(string aUrl, IDictionary<string, object> keyData, Action<RankingDataMap> aCallback)
	{
		string url = ( keyData != null ) ? CreateFormUrl(aUrl, keyData) : aUrl;
		WWW www = new WWW(url, null, QuasaNoHeaders);
		yield return StartCoroutine(ResponseCheckForTimeOutWWW(www, timeOut));

		string result = !www.isDone ? OriginalError( "timeout" ) : ( www.error == null ) ? www.text : www.error;
		RankingDataMap rankingDataMap = new RankingDataMap(result);
		aCallback(rankingDataMap);
		
	}

	/// <summary>
	/// Same flow again, sending game_user_id to the update endpoint and wrapping the reply in
	/// FivetalkDataMap.
	/// </summary>
	public void Fivetalk(string aGameUserID, Action<FivetalkDataMap> aCallback)
	{
		string url = ConnectionManager.debugFlag ? "https://dev.game-api.example/common/api/update/pastelius.json" :
                                               "https://game-api.example/common/api/update/pastelius.json";
		IDictionary<string, object> form = new Dictionary<string, object>();
		form.Add("game_user_id", aGameUserID);
		StartCoroutine(RequestFivetalk(url, form, aCallback));
	}
	
	private IEnumerator RequestFivetalk(string aUrl, IDictionary<string, object> keyData, Action<FivetalkDataMap> aCallback)
	{
		string url = ( keyData != null ) ? CreateFormUrl(aUrl, keyData) : aUrl;
		WWW www = new WWW(url, null, QuasaNoHeaders);
		yield return StartCoroutine(ResponseCheckForTimeOutWWW(www, timeOut));

		string result = !www.isDone ? OriginalError( "timeout" ) : ( www.error == null ) ? www.text : www.error;
		FivetalkDataMap fivetalkDataMap = new FivetalkDataMap(result);
		aCallback(fivetalkDataMap);
	}
	
	// URLにパラメーターを付けるメソッド
	private string CreateFormUrl(string aUrl, System.Collections.Generic.IDictionary<string, object> keyData)
	{
		// For example, game_user_id = "abc" and gem = 5 give aUrl?game_user_id=abc&gem=5&. The
		// pairs follow the dictionary's enumeration order, each ends with &, and values are
		// appended as they are.
		StringBuilder builder = new StringBuilder();

		// `http://hogehoge/api.php?`
		builder.Append(aUrl);
		builder.Append("?");

		// `http://hogehoge/api.php?key1=value1&key2=value2`
		foreach (KeyValuePair<string, object> pair in keyData)
		{
			Log.D(pair.Key);
			string key = pair.Key;
			builder.Append(key);
			builder.Append("=");
			// Boxed ints are appended through their text form. Any other value is cast with
			// (string), so a value of another type throws InvalidCastException, and a null string
			// appends nothing after the =.
			if (pair.Value is int )
			{
				builder.Append(pair.Value);
			}
			else
			{
				Log.D("now key = \"" + pair.Key + "\" : " + (string)pair.Value );
				builder.Append((string)pair.Value);
			}
			builder.Append("&");
		}

		return builder.ToString();
	}

	/// <summary>
	/// Built on the first read of QuasaNoHeaders, then reused by every later request from this
	/// component.
	/// </summary>
	private Dictionary<string, string> _quasaNoHeaders;

	private Dictionary<string, string> QuasaNoHeaders
	{
		get
		{
			if (_quasaNoHeaders == null)
			{
				// Starts from WWWForm's default headers so they are kept alongside Authorization.
				// The Hashtable is copied into a Dictionary<string, string> because that is the
				// header type the WWW constructor used above accepts.
				var form = new WWWForm();
				var headers = form.headers;
				
				// Basic scheme: the Base64 of the ASCII bytes of high_id:high_pass.
				headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(high_id + ":" + high_pass));
				
				_quasaNoHeaders = new Dictionary<string, string>();
				foreach (DictionaryEntry pair in headers)
				{
					_quasaNoHeaders.Add(System.Convert.ToString(pair.Key), System.Convert.ToString(pair.Value));
				}
			}
			return _quasaNoHeaders;
		}
	}

	/// <summary>
	/// TimeOutしたかどうか無理やりつけました。
	/// ただし、WWWの処理が終わるまではお待ちください（内部で回ってる処理が終われないため）
	/// </summary>
	/// <param name="www">Www.</param>
	/// <param name="timeout">Timeout.</param>
	private IEnumerator ResponseCheckForTimeOutWWW(WWW www, float timeout)
	{
		// The loop yields one frame at a time while the request runs and breaks once the elapsed
		// Time.time reaches timeout. For example, with timeout 5, a request still open at 5.02
		// seconds ends the wait, and the caller then sees isDone false.
		_waitingTime = 0;
		float requestTime = Time.time;
		//関数自体が終了するまで Time.time と requestTime の差を代入する
		while(false == www.isDone){
			_waitingTime = ( Time.time - requestTime );
			if(_waitingTime < timeout){
				yield return null;
			}else{
				Log.D("TimeOut");
				//timeoutに差が出たらループ終了
				break;
			}
		}
		//timeout秒経っても終わらなかったら…
		Log.D("waiting time is :" + _waitingTime );
		// One more frame is yielded in every case, so even a request that is already done makes
		// the caller wait one frame.
		yield return null;
	}

	// エラーを管理用に整形
	private string OriginalError(string aError)
	{
		// www_error becomes "404" or "500" when that text appears in aError, and "www is failed"
		// otherwise. The "timeout" passed by the request coroutines contains neither, so it always
		// gives the last form.
		string error = "{\"error\":{\"www_error\":";
		if(aError.Contains("404")) {
			error += "\"404\" }}";
		} else if(aError.Contains("500")) {
			error += "\"500\" }}";
		} else {
			error += "\"www is failed\" }}";
		}
		return error;
	}

	#endregion サーバー疎通用
}
