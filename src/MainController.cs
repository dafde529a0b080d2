/*
 * Turns pointer input into control of the hero found as "ply_0". Sideways drags move it within a
 * fixed range, and quick up-and-down drag reversals charge a shield. OnDown and OnUp set IsDown
 * and switch the carrier's colliders. Update runs MainControl during play, which raises point.
 * Once point passes 1, Update spawns a shield at the pointer and grows it with point.
 * ReleaseShield launches the shield upward with a speed that drops as point rises, and resets the
 * charge. The Escape key opens the pause window.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの操作クラス.
/// </summary>
public class MainController :  MonoBehaviour
{
	public enum PositionKind
	{
		None,
		Up,
		Down,
	};

	/// <summary>
	/// ハンガー.
	/// </summary>
	public GameObject Hangar;

	/// <summary>
	/// シールド.
	/// </summary>
	public GameObject Shield;

	/// <summary>
	/// クリックされているかどうか.
	/// </summary>
	public bool IsDown;

	/// <summary>
	/// 上下どっちに動いているか.
	/// </summary>
	public PositionKind state;

	/// <summary>
	/// プレイヤー.
	/// </summary>
	private MainCharacter player;

	/// <summary>
	/// 移動スピード.
	/// </summary>
	private int moveSpeed;

	/// <summary>
	/// クリック現在位置.
	/// </summary>
	private Vector3 currentPosition;

	/// <summary>
	/// クリック時の位置.
	/// </summary>
	private Vector3 registerPosition;

	private Transform _transform;
	private Vector3 _v = Vector3.zero;

	/// <summary>
	/// 経過時間.
	/// </summary>
	public float time;

	/// <summary>
	/// シールドが作られるポイント.
	/// </summary>
	public float point;

	/// <summary>
	/// シールドを作ったかどうか.
	/// </summary>
	public bool IsShield;

	/// <summary>
	/// 被弾中に移動できない フラグ.
	/// </summary>
	public bool DontMoveInTheHit;

	void Awake()
	{
		// If no object named "ply_0" exists, _transform and player stay null.
		var playerObject = GameObject.Find("ply_0");
		if (null != playerObject)
		{
			_transform = playerObject.transform;
			player = playerObject.GetComponent<MainCharacter>();
		}
	}

	// Use this for initialization
	void Start()
	{
		this.moveSpeed = Common.GameCanvas.Level.MoveSpeed;
		this.currentPosition = this.registerPosition = Vector3.zero;
		this.point = 0;
		this.IsShield = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (GameStateScript.IsPlay())
		{
			MainControl();
		}

		// Each quick reversal adds 0.2 to point, so about five or six reversals push it past 1 and
		// spawn the shield.
		if (this.point > 1.0f)
		{
			// 現在ハンガーを表示されているかどうか.
			if (this.Shield == null)
			{
				// IsShield tells apart a shield that was never spawned from one that has since
				// vanished. If the shield object is destroyed elsewhere, Unity's null check makes
				// Shield == null while IsShield is still true, and ReleaseShield resets the
				// charge.
				if (!this.IsShield)
				{
					// 表示.
					var mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					this.Shield = Common.LoadGameObject(this.Hangar, mouse.x, mouse.y, 0, Quaternion.identity);
					this.Shield.transform.SetParent (Common.GameCanvas.Container.Ammo.transform);
					this.Shield.SetActive(true);
					this.IsShield = true;
				}
				else
				{
					this.ReleaseShield();
				}
			}
			else
			{
				// Between 1 and 4, the shield's scale equals point, so point 2.4 gives a scale of
				// 2.4. Once point goes past 4, the shield is released at its current size.
				if (this.point > 4.0f)
				{
					// ハンガーを完成したら消すみたいな感じ.
					this.ReleaseShield();
				}
				else
				{
					// 変化途中.
					this.Shield.transform.localScale = Vector3.one * this.point;
				}
			}
		}

		// Androidの戻るボタン.
		if (Input.GetKeyDown(KeyCode.Escape))
			OnClickPause ();
	}

	/// <summary>
	/// メインコントロール.
	/// </summary>
	private void MainControl()
	{
		// time rises by 0.01 per frame, not per second. So time < 1 means fewer than about 100
		// frames since the last reversal, and time > 0.2 means about 20 frames.
		if (IsDown)
		{
			time += 0.01f;

			this.currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// 今の座標とクリック座標の違いをチェック.
			if (this.registerPosition != this.currentPosition)
			{
				this._v = this._transform.localPosition;

				// 移動速度.
				var n = this.moveSpeed;

				// もしTrueならスピードを落とす.
				if (DontMoveInTheHit && player.IsHit())
				{
					// Multiplying by 0 stops horizontal movement while the hero is being hit, when
					// DontMoveInTheHit is set.
					n = this.moveSpeed * 0;
				}
				// dragDelta is the previous point minus the current one, so a positive y means the
				// pointer moved down since the last frame.
				var dragDelta = this.registerPosition - this.currentPosition;
				float verticalDrag = Mathf.Abs(dragDelta.y);

				// シールドを作る動き.
				if (this.time < 1 && verticalDrag > 0.05f)
				{
					// 上昇か下降かのチェック.
					switch (state)
					{
						case PositionKind.None:
							// The first clear vertical move only sets the direction. point grows
							// only when a later move goes the opposite way.
							state = (dragDelta.y > 0) ? PositionKind.Down : PositionKind.Up;
							break;

						// 一回上昇した時.
						case PositionKind.Up:
							if (dragDelta.y > 0)
							{
								this.time = 0;
								state = PositionKind.Down;
								this.point += 0.2f;
							}
							break;

						// 一回下降した時.
						case PositionKind.Down:
							if (dragDelta.y < 0)
							{
								this.time = 0;
								state = PositionKind.Up;
								this.point += 0.2f;
							}
							break;
					}
				}
				else if (this.time > 0.2f)
				{
					ReleaseShield();
				}

				// ゲーム画面より外にいかないように.
				this._v.x -= dragDelta.x * n * 0.02f;
				// The hero follows the pointer's sideways motion, scaled by moveSpeed × 0.02, and
				// x is clamped to the range −5.5 to 5.5. With moveSpeed 10, a 0.5 move to the
				// right adds 0.1 to x.
				this._v.x = (-5.5f <= this._v.x) ? ((this._v.x <= 5.5f) ? this._v.x : 5.5f) : -5.5f;
				if (this._transform != null)
				{
					this._transform.localPosition = this._v;
				}
			}
			else
			{
				// 動かしてない場合.
				if (this.time > 0.2f)
				{
					ReleaseShield();
				}
			}
			// Updating the reference point every frame makes each delta a per-frame movement.
			registerPosition = currentPosition;
		}
	}

	/// <summary>
	/// ダウンされた時の更新.
	/// </summary>
	private void OnDown()
	{
		// Pressing records the start point, turns off the carrier's colliders and drops any charge
		// in progress.
		this.registerPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		this.player.Carrier.ColliderSwitch(false);
		this.ReleaseShield();
		this.IsDown = true;
	}

	/// <summary>
	/// アップされた時の更新.
	/// </summary>
	private void OnUp()
	{
		this.IsDown = false;
		// Releasing turns the carrier's colliders back on and cancels or launches any shield.
		if (this.player.Carrier != null)
		{
			this.player.Carrier.ColliderSwitch(true);
		}
		this.ReleaseShield();
	}

	/// <summary>
	/// シールドリリース.
	/// </summary>
	private void ReleaseShield()
	{
		if (this.Shield != null)
		{
			var shieldScript = this.Shield.GetComponent<ShieldScript>();

			// A larger charge gives a slower shield. Point 1.2 gives speed 3.8, and point 4.2
			// gives 0.8.
			shieldScript.Speed = 5.0f - this.point;
			shieldScript.State = ShieldScript.StateKind.Move;

			// Once Shield is cleared, the launched object is driven only by its own ShieldScript.
			this.Shield = null;
		}

		// Charge cancel.
		this.IsShield = false;

		// State cancel.
		state = PositionKind.None;

		// Reset.
		this.point = 0;

		// 経過時間も０に.
		time = 0;
	}

	/// <summary>
	/// ポーズマネージャを開きます.
	/// </summary>
	void OnClickPause()
	{
		Common.GameCanvas.Windows.Main.Pause();
	}
}
