/*
 * Plays sound effects and music loaded from Resources. LoadFileSound takes a scene's file-name
 * tables and registers each name with its resource path, and clips are loaded and cached on first
 * play. Playback goes through one SE source, one BGM source or a source the caller supplies. The
 * first instance survives scene loads, and later copies destroy themselves in Awake. Saved
 * settings gate playback: SE plays only when its setting is 0, and a BGM setting of 1 mutes music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * SE＆BGMの再生を担当
 */
public class SoundManager : MonoBehaviour
{
	public enum SceneKind : int{
	Menu = 1,
	Game
}
	// ゲームシーンのSE (GetSoundFileName の番号)
	public enum Clip : int{
	SE_Emergency = (int)Define.State.Sound.Danger,	// se_stg__danger
}
		/// <summary>
		/// Holds a resource path and the clip loaded from it; clip stays null until the first play
		/// and is then reused.
		/// </summary>
		class AudioClipInfo{
			public AudioClip clip = null;
			public string resourceName;
			public AudioClipInfo(string resourceName){this.resourceName = resourceName;}
		}
		public AudioSource seAudioSource;
		public AudioSource bgmAudioSource;

		/// <summary>
		/// Set by the first Awake; GetInstance returns null before that point.
		/// </summary>
		static private SoundManager instance = null;
		/// <summary>
		/// Keys are bare file names and values carry the folder-prefixed path; for example,
		/// se_tuika_coin maps to SE/se_tuika_coin.
		/// </summary>
		Dictionary<string, AudioClipInfo> audioClips = new Dictionary<string, AudioClipInfo>();
		public float se_volume = 1f;
		public float bgm_volume = 1f;	
		/// <summary>
		/// These counts are set as a side effect of GetSoundFile and GetBgmFile, and LoadFileSound
		/// loops up to them; each one matches its table's length, for example 37 for the Game SE
		/// list.
		/// </summary>
		static int fileTotal = 0;
		static int filebgmtotal = 0;
		static string[] soundName;
		static string[] soundFileName;
		static string[] bgmFileName;
				/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake ()
		{
				if (instance == null) {
						instance = this;
						DontDestroyOnLoad (this.gameObject);
				} else {
						Destroy (this.gameObject);
				}
		}

		void Start ()
		{
				//デフォルトのBGM
				if (SaveDataManager.Instance.GetBgmSetting () == 1) {
						bgm_volume = 0.0f;
						Log.D ("bgm vol " + bgm_volume);
				}

		}
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <returns>The instance.</returns>
		static public SoundManager GetInstance ()
		{
				return instance;
		}
		/// <summary>
		/// SE再生.
		/// </summary>
		/// <returns><c>true</c>, if se was played, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		/// <param name="delay">Delay.</param>
		/// <param name="newSource">New source.</param>
		public bool playSE (string name, float delay = 0, AudioSource newSource = null)
		{
			
				// Any setting other than 0 skips playback but still returns true, so false only
				// means the name was never registered.
				if (SaveDataManager.Instance.GetSeSetting () == 0) {
						if (!audioClips.ContainsKey (name)) {

								return false;
						}
						AudioClipInfo info = audioClips [name];
						if (info.clip == null) {
								// The clip is loaded once and cached in the shared info, so later
								// plays skip the load.
								info.clip = Resources.Load (info.resourceName) as AudioClip;
						}
						// Without a supplied source, playback goes through the coroutine so the
						// delay applies; a supplied source plays at once and ignores delay.
						if (newSource == null) {
								seAudioSource.volume = this.se_volume;
								StartCoroutine (playWithDelay (info, delay));
						} else {
								newSource.volume = this.se_volume;
								newSource.PlayOneShot (info.clip);
						}
				}
				return true;
		}
		/// <summary>
		/// SEループ再生.
		/// </summary>
		/// <returns><c>true</c>, if se loop was played, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		/// <param name="delay">Delay.</param>
		/// <param name="newSource">New source.</param>
		public bool playSELoop (string name, float delay = 0, AudioSource newSource = null)
		{
			
				if (SaveDataManager.Instance.GetSeSetting () == 0) {
						if (!audioClips.ContainsKey (name)) {
								return false;
						}
						AudioClipInfo info = audioClips [name];
						if (info.clip == null) {
								info.clip = Resources.Load (info.resourceName) as AudioClip;
						}
						// A looping SE takes over the shared source's clip and loop flag, and
						// calling stopSE with no argument stops it.
						if (newSource == null) {
								seAudioSource.volume = this.se_volume;
								StartCoroutine (playWithDelay (info, delay, true));
						} else {
								newSource.volume = this.se_volume;
								newSource.clip = info.clip;
								newSource.loop = true;
								newSource.Play ();
						}
				}
				return true;
		}
		private IEnumerator playWithDelay (AudioClipInfo info, float delay, bool loop = false)
		{
				yield return new WaitForSeconds (delay);
				if (loop) {
						seAudioSource.clip = info.clip;
						seAudioSource.loop = true;
						seAudioSource.Play ();
				} else {
						seAudioSource.PlayOneShot (info.clip);
				}
		}
		/// <summary>
		/// SE停止.
		/// </summary>
		/// <param name="newSource">New source.</param>
		public void stopSE (AudioSource newSource = null)
		{
				// 無音停止
				if (newSource == null) {
						// Stop halts the source's own clip, including a looping SE started without
						// a supplied source.
						seAudioSource.Stop ();
				} else {
						newSource.Stop ();
				}
		}
		/// <summary>
		/// BGM再生.
		/// </summary>
		/// <returns><c>true</c>, if BGM was played, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		public bool playBGM (string name)
		{
				// 同じファイルはスルー
				if (null != bgmAudioSource.clip && name == bgmAudioSource.clip.name && bgmAudioSource.isPlaying) {
						return false;
				}
				if (!audioClips.ContainsKey (name)) {
						return false;
				}
				AudioClipInfo info = audioClips [name];

				if (info.clip == null) {
						//resource名をkeyにロード
						info.clip = Resources.Load (info.resourceName) as AudioClip;
				}
				// A setting of 1 still starts the clip but at volume 0; any other value plays at
				// 0.8, replacing whatever SetBgmVolume set.
				if (SaveDataManager.Instance.GetBgmSetting () == 1) {
						bgm_volume = 0f;
				} else {
						bgm_volume = 0.8f;
				}
				bgmAudioSource.volume = bgm_volume;
				bgmAudioSource.clip = info.clip;
				bgmAudioSource.Play ();
				return true;
		}	
		/// <summary>
		/// 外部からBGMの音を設定できるように作成.
		/// </summary>
		/// <param name="var">Variable.</param>
		public void SetBgmVolume (float var)
		{
				// Only the source volume changes; bgm_volume stays as it was, so the next playBGM
				// resets the level.
				bgmAudioSource.volume = var;
		}
		/// <summary>
		/// The volume drops to 0.5 and the music stops a quarter second later; the volume stays at
		/// 0.5 until playBGM sets it again.
		/// </summary>
		private IEnumerator FadeOutInStop ()
		{
				bgmAudioSource.volume = 0.5f;
				yield return new WaitForSeconds (0.25f);
				bgmAudioSource.Stop ();
		}
		/// <summary>
		/// Restarts the music silently after 0.25 s; the multiplications by zero keep it muted
		/// through three 0.5 s steps before it returns to bgm_volume.
		/// </summary>
		private IEnumerator FadeOutInPlay ()
		{
				yield return new WaitForSeconds (0.25f);
				bgmAudioSource.volume = bgm_volume * 0f;
				bgmAudioSource.Play ();

				yield return new WaitForSeconds (0.5f);
				bgmAudioSource.volume = bgm_volume * 0f;
				yield return new WaitForSeconds (0.5f);
				bgmAudioSource.volume = bgm_volume * 0f;
				yield return new WaitForSeconds (0.5f);
				bgmAudioSource.volume = bgm_volume;
		}
		/// <summary>
		/// BGM停止.
		/// </summary>
		/// <returns><c>true</c>, if bgm was stopped, <c>false</c> otherwise.</returns>
		public bool stopBgm ()
		{
		Log.D("sound stop");
				//無音停止
				StartCoroutine ("FadeOutInStop");	
				return true;
		}
		/// <summary>
		/// サウンドファイル名取得.
		/// </summary>
		/// <returns>The sound file name.</returns>
		/// <param name="var">Variable.</param>
		public string GetSoundFileName (int var)
		{
				// With no scene loaded, this falls back to the Game table; for example, index 26
				// gives se_stg__danger, and an index past the end throws.
				if (soundFileName == null) {
						soundFileName = GetSoundFile ((int)SceneKind.Game);
				}

				return soundFileName [var];
		}
		/// <summary>
		/// BGMファイル名取得
		/// </summary>
		/// <returns>The bgm file name.</returns>
		/// <param name="var">Variable.</param>
		public string GetBgmFileName (int var)
		{
				// The same Game-scene fallback applies, so index 3 here is the menu track.
				if (bgmFileName == null) {
						bgmFileName = GetBgmFile ((int)SceneKind.Game);
				}
				return bgmFileName [var];
		}
		/// <summary>
		/// サウンドファイルをロードして読込
		/// </summary>
		/// <param name="scene">Scene.</param>
		public void LoadFileSound (SoundManager.SceneKind scene)
		{
				if (soundFileName != null) {
						soundFileName = null;
				}
				if (bgmFileName != null) {
						bgmFileName = null;
				}
				int scn = (int)scene;
				bgmFileName = GetBgmFile (scn);
				soundFileName = GetSoundFile (scn);
				// Names already registered are kept, so clips cached in earlier scenes stay
				// loaded, and a name shared by scenes, such as se_menu__btn_1, is added only once.
				if (bgmFileName != null) {
						//そのシーンのサウンドを読み込む
						for (int i = 0; i < filebgmtotal; i++) {
								if (!audioClips.ContainsKey (bgmFileName [i])) {
										audioClips.Add (bgmFileName [i], new AudioClipInfo ("bgm/" + bgmFileName [i]));
								}
						}
				}
				// GetBgmFile has no case for 0, so loading scene 0 registers only its two SE
				// files.
				if (soundFileName != null) {
						//そのシーンのサウンドを読み込む
						for (int i = 0; i < fileTotal; i++) {
								if (!audioClips.ContainsKey (soundFileName [i])) {
										audioClips.Add (soundFileName [i], new AudioClipInfo ("SE/" + soundFileName [i]));
								}
						}
				}
		}
		/// <summary>
		/// サウンドファイルとファイル数をセット
		/// </summary>
		/// <returns>The sound file.</returns>
		/// <param name="var">Variable.</param>
		string[] GetSoundFile (int var)
		{
				string[] fileName = null;
				                
				// Cases 0 and 3 match no SceneKind member and are reached only through a cast
				// integer; any other value returns null and leaves fileTotal unchanged.
				switch (var) {
				//タイトル
				case 0:
						fileTotal = 2;
						fileName = new string[]{"hikari_3_SE_TOP1",
								"hikari_3_SE_TOP2"
						};
						break;
				//メニュー
				case (int)SceneKind.Menu:
						fileTotal = 6;
						fileName = new string[]{"se_menu__btn_0",
								"se_menu__btn_1",
								"se_menu__btn_2",
								"se_menu__heart_0",
								"se_menu__heart_1",
								"se_menu__err"
						};
						break;
				//ゲーム
				case (int)SceneKind.Game:
						fileTotal = 37;
						fileName = new string[]{"se_stg__ply_shot_0",
								"se_stg__ply_shot_1",
								"se_stg__ply_shot_2",
								"se_stg__ply_shot_3",
								"se_stg__ply_shot_4",
								"se_stg__ply_shot_4_bom",
								"se_stg__ply_shot_5",
								"se_stg__ply_shot_5_bom",
								"se_stg__ply_damege",
								"se_stg__eny_resist_0",
								"se_stg__eny_break_0",
								"se_stg__eny_resist_1",
								"se_stg__eny_break_1",
								"se_stg__eny_resist_2",
								"se_stg__eny_break_2",
								"se_stg__eny_shot_0",
								"se_stg__eny_shot_1",
								"se_stg__eny_shot_2",
								"se_stg__eny_shot_3",
								"se_stg__blo_break",
								"se_stg__itm_get_0",
								"se_stg__itm_get_1",
								"se_stg__itm_repair",
								"se_stg__itm_slow",
								"se_stg__btn_pose",
								"se_stg__btn_end",
								"se_stg__danger",
								"se_stg__gamepver",
								"se_stg__result_0",
								"se_stg__result_1",
								"se_stg__result_3",
								"se_stg__result_4",
								"se_menu__btn_1",
								"se_tuika_chain",
								"se_tuika_coin",
								"se_tuika_king",
								"se_tuika_slow"
						};
						break;
				//エンディング
				case 3:
						fileTotal = 4;
						fileName = new string[]{"hikari_3_SE_end1",
								"hikari_3_SE_end2",
								"hikari_3_SE_end3",
								"hikari_3_SE_end4"
						};
						break;
				}
				return fileName;
		}
		/// <summary>
		/// BGMファイルとファイル数をセット
		/// </summary>
		/// <returns>the bgm file</returns>
		/// <param name="var">Variable.</param>
		string[] GetBgmFile (int var)
		{
				string[] fileName = null;
				switch (var) {
				//メニュー
				case (int)SceneKind.Menu:
						filebgmtotal = 1;
						fileName = new string[]{
								"quasano_BGM_menu"
						};
						break;
				//ゲーム
				case (int)SceneKind.Game:
						fileName = new string[] {
								"quasano_BGM_1",
								"quasano_BGM_2",
								"quasano_BGM_3",
								"quasano_BGM_menu",
						};
						filebgmtotal = 4;
						break;
				//選曲
				case 3:
						fileName = new string[]{
								"hikari_3_BGM_stageselect"
						};
						filebgmtotal = 1;
						break;
				}
				return fileName;
		}

		/// <summary>
		/// Raises the application pause event.
		/// </summary>
		/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
		void OnApplicationPause (bool pauseStatus)
		{

		}

		void OnApplicationQuit ()
		{

		}
		
		void DestroyAllObjects ()
		{
				// Destroys both assigned sources and then this object.
				Destroy (this.bgmAudioSource);
				Destroy (this.seAudioSource);
				Destroy (this.gameObject);
		}
}
