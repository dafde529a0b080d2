/*
 * Holds game-wide constants in nested structs: date patterns, save file names, upper limits,
 * screen bounds, a message, object names, resource paths, sound and item enums, and tags. Every
 * member is a const or an enum, so nothing here holds state or needs setting up. Callers reach
 * values through the nesting, for example Define.Path.Prefab.Ui or Define.State.Sound.Chain.
 */
using UnityEngine;

public static class Define
{
	////////////////////////////////////////////////////////
	//
	// 日付フォーマット
	//

	public struct Date
	{
		/// <summary>
		/// Hyphen-separated year-month-day pattern for DateTime formatting and parsing.
		/// </summary>
		public const string yyyyMMdd			= "yyyy-MM-dd";
		/// <summary>
		/// Packs date, time and milliseconds into 17 digits with no separators.
		/// </summary>
		public const string yyyyMMddHHmmssfff	= "yyyyMMddHHmmssfff";
	}

	////////////////////////////////////////////////////////
	//
	// 保存ファイル名
	//

	public struct File
	{
		public const string FivetalkUser	= "fivetalkuser.dat";
		public const string InvitedList		= "invitedlist.dat";
		public const string Player			= "0000.dat";
		public const string Game			= "000A.dat";

		public struct Key
		{
			public const string Invite	= "invite";
		}
	}

	////////////////////////////////////////////////////////
	//
	// ゲームで使うべき最大値
	//

	public struct Max
	{
		/// <summary>
		/// Nine nines sit well under int.MaxValue of 2147483647, so any value clamped to this fits
		/// an int.
		/// </summary>
		public const int Score			= 999999999;
		public const int Coin			= 999999999;
		public const int Distance		= 999999999;
		public const int Level			= 999;
		/// <summary>
		/// Upper limit on the number of characters in a player name.
		/// </summary>
		public const int NameLength		= 10;
	}

	////////////////////////////////////////////////////////
	//
	// フレームバッファの画面範囲
	//

	public struct Mesh
	{
		/// <summary>
		/// World-space bounds: Left -2.895 to Right 4.795 gives a width of 7.69, and Bottom -9.3 to
		/// Top 9.9 gives a height of 19.2.
		/// </summary>
		public const float Bottom		= -9.3f;
		public const float Right		= 4.795f;
		public const float Top			= 9.9f;
		public const float Left			= -2.895f;
		public const float X			= 1.92f;
		public const float Y			= 1.5f;
		public const float Side			= 7.0f;
		public const float BattleLine	= 2.0f;
	}

	////////////////////////////////////////////////////////
	//
	// 文字列
	//
	public struct Message
	{
		/// <summary>
		/// Japanese confirmation text. It warns that guest play limits some features and that guest
		/// data cannot carry over to a later platform login.
		/// </summary>
		public const string GuestPlayApproval = "ゲストプレイの場合、ゲーム内の一部の機能を使用することができません。また、ゲストプレイのデータはFivetalkログインした際に引き継ぐことはできません。本当にゲストログインしますか";
	}

	////////////////////////////////////////////////////////
	//
	// ゲームオブジェクトの名前
	//

	public struct Name
	{
		public const string GameManager			= "GameManager";
		public const string ConnectionManager	= "ConnectionManager";
		public const string GameCamera			= "game_camera";
		public const string MonsterFactory		= "MonsterFactory";
		public const string BarricadeFactory	= "BarricadeFactory";
		public const string GameContainer		= "game_container";
		public const string SoundManager		= "SoundManager";
		public const string Player				= "ply_0";
		public const string Hud					= "HUD";
		public const string AdObject			= "AdObject";
		public const string TapjoyPlugin		= "TapjoyPlugin";
		public const string PlayerController 	= "player_controller";
		public const string PoseButton			= "pose";
		public const string Invited				= "Ui__3_3";
		public const string DataCache			= "data_cache";
		public const string EventSystem			= "event_system";
		public const string GameCanvas			= "game_main_canvas";

		// アトラスのオブジェクト名
		public struct Atlas
		{
			public const string Number			= "Atlas_num_0";
			public const string UI				= "Atlas_ui_0";
		}

		// UIに表示する数字
		public struct UI
		{
			public const string ScoreNumber		= "score_number";
			public const string DistanceNumber	= "distance_number";
			public const string LevelNumber		= "level_number";
			public const string TimeNumber		= "time_number";
			/// <summary>
			/// Unlike its neighbours, this is a slash-separated child path rather than a single
			/// object name.
			/// </summary>
			public const string ChainResult	= "chain/number/text";
			public const string Health 			= "health";
			public const string Chain 			= "chain";
		}
	}


	////////////////////////////////////////////////////////
	//
	// ファイルパス・ディレクトリパス
	//

	public struct Path
	{
		/// <summary>
		/// Each value ends with a slash so a name can be appended directly.
		/// </summary>
		public const string Bookshelf	= "@Bookshelf/";
		public const string Resources	= "Resources/";
		public const string Prefabs		= "Prefabs/";
		public const string Texture		= "Texture/";
		public const string Atlas		= "Texture/Atlas/";

		// プレファブのパス
		public struct Prefab
		{
			/// <summary>
			/// These already begin with Prefabs/, so joining them after Path.Prefabs would give
			/// Prefabs/Prefabs/Menu/. Append a name directly instead, as in Prefab.Ui plus x giving
			/// Prefabs/Ui/x.
			/// </summary>
			public const string Menu		= "Prefabs/Menu/";
			public const string Game		= "Prefabs/Game/";
			public const string Ui			= "Prefabs/Ui/";
			public const string Player		= "Prefabs/Player/";
			public const string Canvas		= "Prefabs/Canvas/";
		}
	}


	////////////////////////////////////////////////////////
	//
	// 状態
	//

	public struct State
	{
		// サウンド
		public enum Sound
		{
			/// <summary>
			/// Values are implicit and counted from 0, so Chain is 33 and Slow2 is 36. Inserting a
			/// member shifts every later value and breaks anything that stores or indexes by the
			/// number.
			/// </summary>
			WeaponNormal,
			WeaponMachine,
			WeaponShotgun,
			WeaponLaser,
			WeaponGrenade,
			WeaponGrenadeBlast,
			WeaponGrenadeBomb,
			WeaponGrenadeBombBlast,
			
			PlayerDamege,

			Monster0Resist,
			Monster0Break,
			Monster1Resist,
			Monster1Break,
			Monster2Resist,
			Monster2Break,

			MonsterShotA,
			MonsterShotB,
			MonsterShotC,
			MonsterShotD,

			BlockBreak,

			ItemGet,
			HeartGet,
			WallRecovery,
			Slow,

			PoseBtn,
			PoseMenuBtn,
			
			Danger,
			GameOver,
			Result0,
			Result1,
			Result2,
			Result3,

			Btn_Back,

			Chain,
			Coin,
			King,
			Slow2,
		}

		// アイテム
		public enum Item
		{
			/// <summary>
			/// Implicit values run from MachineGun as 0 to Heart as 7, so reordering changes every
			/// stored number.
			/// </summary>
			MachineGun,
			ShotGun,
			Laser,
			Grenade,
			Bomb,		
			Slow,
			WallRecovery,
			Heart,
		}
	}


	////////////////////////////////////////////////////////
	//
	// UI
	//

	public struct UI
	{
		public enum Sound
		{
			/// <summary>
			/// This enum numbers separately from State.Sound, starting again at 0. PressNormal and
			/// WeaponNormal therefore share the value 0, so one must not be cast to the other.
			/// </summary>
			PressNormal,
			BackNormal,
			Play,
			SendHeart,
			ReviveHeart,
			Error,
		}
	}

	public struct Tag
	{
		/// <summary>
		/// Unity only lets objects carry tags that are defined in the project's tag list, so these
		/// strings must match those entries exactly.
		/// </summary>
		public const string Fire		= "fire";
		public const string Item		= "item";
		public const string Monster		= "monster";
		public const string Breakable	= "breakable";
		public const string Barrier		= "barrier";
		public const string Coin		= "coin";
		public const string Barricade	= "barricade";
		public const string Money		= "money";
	}

}
