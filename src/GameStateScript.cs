/*
 * Keeps the game's play state in static fields and swaps the stage background and stage effect.
 * Start builds the first background from StageBack, indexed by Common.GameCanvas.Monster.Stage,
 * and always creates the StageEffect[0] effect. StageChange later plays music and shows a
 * transition effect, waits two seconds, then replaces both. ReplaceBackGround and ReplaceEffect
 * each keep one live instance in BackGround and Effect, destroying the previous one. ChangeSpeed
 * acts on the Animator of whichever background is current, so ReplaceBackGround must have run
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStateScript : MonoBehaviour {

	public enum StateKind
	{
		None,
		GamePlay,
		Slow,
		GameOver,
		Pause
	}

	/// <summary>
	/// Static, so any script reads the same value through IsSlow, IsPlay and IsGameOver without a
	/// reference to this component.
	/// </summary>
	public static StateKind State;

	//気持ちを切り替えたーい場合にON！OFFで元に戻るぞ☆
	public static bool IsFever;
	/// <summary>
	/// Transition prefabs spawned by StageChange; only indexes 0 and 1 are read, so the list needs
	/// at least two entries.
	/// </summary>
	public List<GameObject> ChangeEffect;
	/// <summary>
	/// Background prefabs, one per stage index; StageChange reads indexes 0 to 4 and Start reads
	/// the current stage index.
	/// </summary>
	public List<GameObject> StageBack;
	/// <summary>
	/// Stage effect prefabs, indexed like StageBack; StageChange reads 0 to 4, Start reads only 0.
	/// </summary>
	public List<GameObject> StageEffect;
	/// <summary>
	/// The live background instance; it stays null until Start's ReplaceBackGround runs, and each
	/// replacement destroys the previous one.
	/// </summary>
	public GameObject BackGround;
	/// <summary>
	/// The live stage effect instance; ReplaceEffect destroys the old one before storing the new
	/// one.
	/// </summary>
	public GameObject Effect;

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// The background follows the current stage, but the effect created below is always the
		// stage-0 effect.
		ReplaceBackGround (StageBack [Common.GameCanvas.Monster.Stage]);
		Effect = Common.LoadGameObject (StageEffect [0], 0.0f, 12.0f, -1f, Quaternion.identity);
		Effect.name = StageEffect [0].name;
		Transform TrfEffect = Effect.transform;
		TrfEffect.transform.parent = Common.GameCanvas.Container.Stage.transform;
		// The rotation is set in world angles after parenting; each StageChange case applies the
		// same 90-degree X rotation.
		TrfEffect.eulerAngles = new Vector3 (90, 0, 0);//Effectの向き変え
		// The 20x stretch along X is applied here and in StageChange's default case only, not in
		// cases 1 to 4.
		TrfEffect.localScale = new Vector3 (20, 1, 1);
	}
	 
	//スローフラグ
	public static bool IsSlow()
	{
		if (State == StateKind.Slow) {
			return true;
		} else
		{
			return false;
		}
	}
	//ゲームプレイフラグ
	public static bool IsPlay()
	{
		// Slow counts as play, so code gated on IsPlay keeps running during slow motion.
		if (State == StateKind.GamePlay || State == StateKind.Slow) {
			return true;
		} else
		{
			return false;
		}
	}

	//ゲームオーバーフラグ
	public static bool IsGameOver()
	{
		if (State == StateKind.GameOver) {
			return true;
		} else
		{
			return false;
		}
	}

	//ステージ変化処理
	public IEnumerator StageChange(int index)
	{
		// Every case runs the same order: start the BGM, spawn a transition effect under the
		// Effect container, wait two seconds, then swap background and stage effect. Cases 1 and 3
		// use BGM 1 and transition 0. Cases 2 and 4 use BGM 2 and transition 1. Any other index,
		// including 0 and values above 4, takes the default and loads the stage-0 assets.
		switch (index) {
		case 1:
			Common.Sound.playBGM (Common.Sound.GetBgmFileName (1));
			GameObject Effect1 = Common.LoadGameObject (ChangeEffect [0], 0.0f, 0.0f, 0.0f, Quaternion.identity);
			Effect1.transform.parent = Common.GameCanvas.Container.Effect.transform;
			// Suspends only when the method runs as a coroutine through StartCoroutine, so the
			// transition effect plays before the swap.
			yield return new WaitForSeconds (2);
			ReplaceBackGround (StageBack [1]);
			GameObject Effect2 = Common.LoadGameObject (StageEffect [1], 0.0f, 12.0f, -1f, Quaternion.identity);
			Effect2.name = StageEffect [1].name;
			Transform TrfEffect1 = Effect2.transform;
			TrfEffect1.transform.parent = Common.GameCanvas.Container.Stage.transform;
			TrfEffect1.eulerAngles = new Vector3 (90, 0, 0);
			// Passing the new effect to ReplaceEffect destroys the previous stage effect, so only
			// one remains.
			ReplaceEffect (Effect2);
			break;
		case 2:
			Common.Sound.playBGM (Common.Sound.GetBgmFileName (2));
			GameObject Effect3 = Common.LoadGameObject (ChangeEffect [1], 0.0f, 0.0f, 0.0f, Quaternion.identity);
			Effect3.transform.parent = Common.GameCanvas.Container.Effect.transform;
			yield return new WaitForSeconds (2);
			ReplaceBackGround (StageBack [2]);
			GameObject Effect4 = Common.LoadGameObject (StageEffect [2], 0.0f, 12.0f, -1f, Quaternion.identity);
			Effect4.name = StageEffect [2].name;
			Transform TrfEffect2 = Effect4.transform;
			TrfEffect2.transform.parent = Common.GameCanvas.Container.Stage.transform;
			TrfEffect2.eulerAngles = new Vector3 (90, 0, 0);
			ReplaceEffect (Effect4);
			break;
		case 3:
			Common.Sound.playBGM (Common.Sound.GetBgmFileName (1));
			GameObject Effect5 = Common.LoadGameObject (ChangeEffect [0], 0.0f, 0.0f, 0.0f, Quaternion.identity);
			Effect5.transform.parent = Common.GameCanvas.Container.Effect.transform;
			yield return new WaitForSeconds (2);
			ReplaceBackGround (StageBack [3]);
			GameObject Effect6 = Common.LoadGameObject (StageEffect [3], 0.0f, 12.0f, -1f, Quaternion.identity);
			Effect6.name = StageEffect [3].name;
			Transform TrfEffect3 = Effect6.transform;
			TrfEffect3.transform.parent = Common.GameCanvas.Container.Stage.transform;
			TrfEffect3.eulerAngles = new Vector3 (90, 0, 0);
			ReplaceEffect (Effect6);
			break;
		case 4:
			Common.Sound.playBGM (Common.Sound.GetBgmFileName (2));
			GameObject Effect7 = Common.LoadGameObject (ChangeEffect [1], 0.0f, 0.0f, 0.0f, Quaternion.identity);
			Effect7.transform.parent = Common.GameCanvas.Container.Effect.transform;
			yield return new WaitForSeconds (2);
			ReplaceBackGround (StageBack [4]);
			GameObject Effect8 = Common.LoadGameObject (StageEffect [4], 0.0f, 12.0f, -1f, Quaternion.identity);
			Effect8.name = StageEffect [4].name;
			Transform TrfEffect4 = Effect8.transform;
			TrfEffect4.transform.parent = Common.GameCanvas.Container.Stage.transform;
			TrfEffect4.eulerAngles = new Vector3 (90, 0, 0);
			ReplaceEffect (Effect8);
			break;
		default://0
			Common.Sound.playBGM (Common.Sound.GetBgmFileName (0));
			GameObject Effectd = Common.LoadGameObject (ChangeEffect [0], 0.0f, 0.0f, 0.0f, Quaternion.identity);
			Effectd.transform.parent = Common.GameCanvas.Container.Effect.transform;
			yield return new WaitForSeconds (2);
			ReplaceBackGround (StageBack [0]);
			GameObject Effect9 = Common.LoadGameObject (StageEffect [0], 0.0f, 12.0f, -1f, Quaternion.identity);
			Effect9.name = StageEffect [0].name;
			Transform TrfEffect9 = Effect9.transform;
			TrfEffect9.transform.parent = Common.GameCanvas.Container.Stage.transform;
			TrfEffect9.eulerAngles = new Vector3 (90, 0, 0);
			// Only this case repeats the 20x X scale that Start gives the stage-0 effect.
			TrfEffect9.localScale = new Vector3 (20, 1, 1);
			ReplaceEffect (Effect9);
			break;
		}
	}

	//背景入れ替え
	void ReplaceBackGround(GameObject aStageBack)
	{
		// The new clone is created before the old background is destroyed, so a background object
		// exists throughout the swap.
		GameObject CloneBackGround = Common.LoadGameObject (aStageBack, 0.0f, 0.0f, 0.0f, Quaternion.identity);
		CloneBackGround.name = aStageBack.name;
		CloneBackGround.transform.parent = Common.GameCanvas.Container.Stage.transform;
		if (BackGround != null) {
			// Deactivating first hides the old background at once, because Destroy only removes
			// the object later in the frame.
			BackGround.SetActive (false);
			Destroy (BackGround);
		}
		BackGround = CloneBackGround;
		BackGround.SetActive (true);
	}
	//エフェクト入れ替え
	void ReplaceEffect(GameObject aStageEffect)
	{
		// On the first call there is no effect yet, so nothing is destroyed.
		if (Effect != null) {
			Destroy (Effect);
		}
		Effect = aStageEffect;
	}
	//背景アニメーション速度変更
	public void ChangeSpeed(float speed)
	{
		// Requires a current background that carries an Animator; if BackGround is null or has no
		// Animator, this line or the next dereferences null.
		Animator animator = BackGround.GetComponent<Animator>();
		animator.speed = speed;
	}
}
