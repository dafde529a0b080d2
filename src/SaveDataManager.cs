/*
 * Stores player progress and settings in PlayerPrefs behind a lazily created singleton, with a
 * static field mirroring each value. The constructor loads the stored values when the high score,
 * heart and recovery time keys all exist. Otherwise it sets defaults and writes them all through
 * FirstSaveData. Getters return the static copies, except the BGM and SE getters: they read
 * PlayerPrefs again and first write 0 if the key is missing. Each Save method updates both the
 * field and its key at once.
 */
using UnityEngine;

public class SaveDataManager {

#region Variables
	//ハイスコア
	const string filehighscores = "InvaderHighScores";
	//ハート
	const string fileheart = "InvaderHeart";
	//とっておき
	const string filestockHeart = "InvaderStockHeart";
	//チュートリアル
	const string filetutorial = "InvaderTutorial";
	//回復時間
	const string filerecoverytime = "InvaderRecoverytime";

	//BGM
	const string filebgm = "InvaderSettingBgm";
	//SE
	const string filese = "InvaderSettingSe";
#endregion

	/// <summary>
	/// volatile, so the unlocked null check in Instance sees the instance once another thread has
	/// assigned it.
	/// </summary>
	private static volatile SaveDataManager _instance;
	private static object _lock = new object();

	private FileManager fileManager;

	private SaveDataManager ()
	{

		Log.D ("SaveDataManager()");

		//保存データがあれば読み込み、なければ初期化
		if ( PlayerPrefs.HasKey (filehighscores) && PlayerPrefs.HasKey (fileheart) && PlayerPrefs.HasKey (filerecoverytime)) {

			LoadData ();
		} 
		else {

			Log.D ("first");

			highscores = 0;
			// Play starts with 5 hearts, the same cap GetHeart applies.
			heart = 5;
			recoverytime = string.Empty;
			stock_heart = 0;

			FirstSaveData ();
		}
	}
	
	public static SaveDataManager Instance {
		get {

			if( _instance == null ){
				lock(_lock){
					if( _instance == null ){
						_instance = new SaveDataManager();
					}
				}
			}

			return _instance;
		}
	}

	enum ArrayType{Float,Int32,Bool,String,Vector2,Vector3,Quaternion,Color}
	
	private void FirstSaveData ()
	{
		Log.D ("FirstSaveData() -------------------->");

		SaveHighScores (0);
		SaveHeart (5);

		SaveRecoveryTime (string.Empty);

		//ここでBGM・SEの初期設定
		SaveBgm (0);
		SaveSe (0);
		//ここでチュートリアルの初期設定
		SaveTutorial (false);
		SaveStockHeart (0);
	}
	
	static int highscores = 0;
	static int heart;
	static string recoverytime = string.Empty;
	static string contentFile;

	//BGMのＯＮＯＦＦ bgm = 0 はON， bgm = 1 はOFF
	static int bgm = 0;
	//SEのＯＮＯＦＦ se = 0 はON， se = 1 はOFF
	static int se = 0;

	/// <summary>
	/// Starts at 1 (cleared) until LoadData or SaveTutorial sets it; FirstSaveData writes 0.
	/// </summary>
	static int clear_tutorial = 1;

	// とっておきハート
	static int stock_heart = 0;

	public bool LoadData ()
	{
		Log.D ("SaveDataManager()-- LoadData()");

		// bgm and se are not loaded here; GetBgmSetting and GetSeSetting read them on demand.
		highscores = PlayerPrefs.GetInt( filehighscores );
		heart = PlayerPrefs.GetInt (fileheart);
		recoverytime = PlayerPrefs.GetString( filerecoverytime );
		clear_tutorial = PlayerPrefs.GetInt (filetutorial);
		stock_heart = PlayerPrefs.GetInt (filestockHeart);

		return true;
	}
	
	public int GetHighScores ()
	{
		return highscores;
	}

	public int GetHeart ()
	{
		// SaveHeart can store more than 5 hearts, but callers see at most 5.
		return Mathf.Min( 5, heart );
	}
	
	public string GetRecoveryTime ()
	{
		return recoverytime;
	}
	
	//BGM設定を保存する
	public void SaveBgm (int var)
	{
		// Values above 1 become 1 (off); values below 0 are stored unchanged.
		if (var > 1) {
			//OFF
			var = 1;
		} 
		bgm = var;

		PlayerPrefs.SetInt (filebgm, bgm);
	}
	
	//SE設定を保存する
	public void SaveSe (int var)
	{
		if (var > 1) {
			//OFF
			var = 1;
		} 
		
		se = var;

		PlayerPrefs.SetInt (filese, se);
	}
	
	//チュートリアルのクリアフラグ（コレに応じてフラグを建てるか否か決める）
	public void SaveTutorial (bool var)
	{
		clear_tutorial = var ? 1 : 0;

		PlayerPrefs.SetInt (filetutorial, clear_tutorial);
	}

	//ストックハート
	public void SaveStockHeart (int var)
	{
		stock_heart = var;
		// A negative total is clamped to 0, so spending more than the stock saves 0.
		if(stock_heart < 0) stock_heart = 0;

		PlayerPrefs.SetInt(filestockHeart, stock_heart);
	}

	public void SaveHighScores ( int var )
	{
		highscores = var;

		PlayerPrefs.SetInt( filehighscores, highscores);
	}

	public void SaveHeart (int var)
	{
		heart = var;

		PlayerPrefs.SetInt( fileheart, heart);
	}

	public void SaveRecoveryTime (string str)
	{
		recoverytime = str;

		Log.D ("recoverytime:" + recoverytime);

		PlayerPrefs.SetString( filerecoverytime, recoverytime );
	}
	
	//BGM設定を読み込む
	public int GetBgmSetting ()
	{
		if (!PlayerPrefs.HasKey(filebgm)) {

			SaveBgm (0);
		} 
		
		bgm = PlayerPrefs.GetInt (filebgm);
		
		return bgm;
	}
	
	//SE設定を読み込む
	public int GetSeSetting ()
	{
		if (!PlayerPrefs.HasKey(filese)) {

			SaveSe (0);
		} 
		
		se = PlayerPrefs.GetInt (filese);

		return se;
	}
	
	//チュートリアルのクリアフラグ
	public bool GetClearTutorialFlg ()
	{
		// Only a stored value of exactly 1 counts as cleared.
		return clear_tutorial == 1;
	}

	//とっておきハート
	public int GetStockHeart()
	{
		return stock_heart;
	}

}
