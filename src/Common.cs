/*
 * The game's shared access point. GameCanvas, Sound and Advert find the running scene objects by
 * their Define.Name and keep them until they are destroyed (a scene load), then find them again.
 * Cache holds the saves (game and player status), the loaded tables, the selected stage, the last
 * Fivetalk answer and the invited-friends file. The rest are small helpers used everywhere:
 * instantiating views, delayed calls, digit sprites and atlas loading.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Common
{
	////////////////////////////////////////////////////////
	//
	// シーンのオブジェクト
	//

	private static GameCanvasController gameCanvas = null;
	private static SoundManager sound = null;
	private static Advertisement advert = null;

	/// <summary>
	/// ゲームシーンのキャンバス (game_main_canvas). シーンを読み直したら探し直す.
	/// </summary>
	public static GameCanvasController GameCanvas
	{
		get
		{
			if ( gameCanvas == null )
			{
				GameObject obj = GameObject.Find( Define.Name.GameCanvas );
				gameCanvas = ( obj != null ) ? obj.GetComponent<GameCanvasController>() : null;
			}
			return gameCanvas;
		}
	}

	/// <summary>
	/// サウンド管理 (SoundManager). シーンをまたいで残る一つ目を使う.
	/// </summary>
	public static SoundManager Sound
	{
		get
		{
			if ( sound == null )
			{
				sound = SoundManager.GetInstance();
				if ( sound == null )
				{
					GameObject obj = GameObject.Find( Define.Name.SoundManager );
					sound = ( obj != null ) ? obj.GetComponent<SoundManager>() : null;
				}
			}
			return sound;
		}
	}

	/// <summary>
	/// 広告 (AdObject の Advertisement).
	/// </summary>
	public static Advertisement Advert
	{
		get
		{
			if ( advert == null )
			{
				GameObject obj = GameObject.Find( Define.Name.AdObject );
				advert = ( obj != null ) ? obj.GetComponent<Advertisement>() : null;
			}
			return advert;
		}
	}

	////////////////////////////////////////////////////////
	//
	// キャッシュ
	//

	public static class Cache
	{
		/// <summary>
		/// 招待中の相手.
		/// </summary>
		public class InviteTarget
		{
			public string UserID = string.Empty;
		}

		// 招待済みリストの区切り
		public const char Separator = ',';

		private static TableScript tables = null;

		/// <summary>
		/// コインと所持アイテム (000A.dat).
		/// </summary>
		public static readonly GameStatus Game = new GameStatus();

		/// <summary>
		/// レベル・経験値・体力・攻撃力と持ち込むアイテム (0000.dat).
		/// </summary>
		public static readonly PlayerStatus Players = new PlayerStatus();

		/// <summary>
		/// 招待する相手.
		/// </summary>
		public static readonly InviteTarget Invite = new InviteTarget();

		/// <summary>
		/// 選んだステージ (0 から).
		/// </summary>
		public static int SelectedStage { get; set; }

		/// <summary>
		/// 最後に受け取った Fivetalk の情報 (アドレス帳).
		/// </summary>
		public static FivetalkDataMap FivetalkData { get; set; }

		/// <summary>
		/// テーブル (成長・敵・ステージ). data_cache の TableScript で、シーンになければ作る.
		/// 作ったときは Awake でテーブルを読み込む.
		/// </summary>
		public static TableScript Tables
		{
			get
			{
				if ( tables == null )
				{
					GameObject obj = GameObject.Find( Define.Name.DataCache );
					if ( obj == null )
					{
						obj = new GameObject( Define.Name.DataCache );
						UnityEngine.Object.DontDestroyOnLoad( obj );
					}
					tables = obj.GetComponent<TableScript>();
					if ( tables == null )
					{
						tables = obj.AddComponent<TableScript>();
					}
				}
				return tables;
			}
		}

		/// <summary>
		/// Fivetalk のアドレス帳から相手を探す. なければ null.
		/// </summary>
		public static FivetalkDataMap.AddressMap GetFivetalkUser( string aFivetalkUserID )
		{
			if ( FivetalkData == null || FivetalkData.Address == null )
			{
				return null;
			}
			foreach ( FivetalkDataMap.AddressMap address in FivetalkData.Address )
			{
				if ( address.FollowerFivetalkUserID == aFivetalkUserID )
				{
					return address;
				}
			}
			return null;
		}

		/// <summary>
		/// 招待済みリスト (Fivetalk ユーザーIDをカンマで区切った1行). ファイルがなければ空.
		/// </summary>
		public static string ReadInvitedList()
		{
			FileManager file = new FileManager();
			string list = file.readStringFromFile( Define.File.InvitedList );
			return ( list != null ) ? list : string.Empty;
		}

		/// <summary>
		/// 招待済みリストに加える (すでにあれば何もしない).
		/// </summary>
		public static void AddInvitedList( string aFivetalkUserID )
		{
			if ( string.IsNullOrEmpty( aFivetalkUserID ) )
			{
				return;
			}
			string list = ReadInvitedList();
			if ( Array.IndexOf( list.Split( Separator ), aFivetalkUserID ) >= 0 )
			{
				return;
			}
			list = ( list == string.Empty ) ? aFivetalkUserID : list + Separator + aFivetalkUserID;
			new FileManager().writeStringToFile( list, Define.File.InvitedList );
		}

		/// <summary>
		/// 招待済みリストを空にする.
		/// </summary>
		public static void ClearInvitedList()
		{
			new FileManager().writeStringToFile( string.Empty, Define.File.InvitedList );
		}
	}

	////////////////////////////////////////////////////////
	//
	// 便利関数
	//

	/// <summary>
	/// ビュー (プレファブ) を位置と向きを決めて作る.
	/// </summary>
	public static GameObject LoadGameObject( GameObject original, Vector3 position, Quaternion rotation )
	{
		return UnityEngine.Object.Instantiate( original, position, rotation ) as GameObject;
	}

	public static GameObject LoadGameObject( GameObject original, float x, float y, float z, Quaternion rotation )
	{
		return LoadGameObject( original, new Vector3( x, y, z ), rotation );
	}

	/// <summary>
	/// 指定秒 (Time.timeScale に従う) 待ってから呼ぶ. StartCoroutine に渡して使う.
	/// </summary>
	public static IEnumerator DelayAction( float delay, Action action )
	{
		yield return new WaitForSeconds( delay );
		action();
	}

	private static Sprite[] numberSprites = null;

	/// <summary>
	/// 数字 (0-9) のスプライト. 数字のアトラス Atlas_num_0 を切り分けたもの (Atlas_num_0_0 ～ Atlas_num_0_9).
	/// </summary>
	public static Sprite SpriteNumber( int aNumber )
	{
		if ( numberSprites == null || numberSprites.Length == 0 )
		{
			numberSprites = LoadAtlasAll( Define.Name.Atlas.Number );
		}
		string name = Define.Name.Atlas.Number + "_" + aNumber;
		for ( int i = 0; i < numberSprites.Length; ++i )
		{
			if ( numberSprites[i] != null && numberSprites[i].name == name )
			{
				return numberSprites[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 10進数として読む. 読めなければ aDefault.
	/// </summary>
	public static int TryParseToIntWithDefault( string str, int aDefault )
	{
		int value;
		if ( int.TryParse( str, out value ) )
		{
			return value;
		}
		return aDefault;
	}

	/// <summary>
	/// アトラスのスプライトを全部読む (Resources/Texture/Atlas/名前).
	/// </summary>
	public static Sprite[] LoadAtlasAll( string aAtlasName )
	{
		return Resources.LoadAll<Sprite>( Define.Path.Atlas + aAtlasName );
	}
}
