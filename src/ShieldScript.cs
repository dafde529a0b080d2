using System;
using UnityEngine;

/// <summary>
/// (プレイヤーの)シールド用の物を制御する.
/// </summary>
public class ShieldScript : MonoBehaviour
{
	/// <summary>
	/// 状態名.
	/// </summary>
	public enum StateKind
	{
		None,
		Move,
	}

	/// <summary>
	/// シールド用(プレイヤーの)カラー.
	/// </summary>
	[Serializable]
	public class ShieldColor
	{
		/// <summary>
		/// ノーマル.
		/// </summary>
		public Palette Normal;

		/// <summary>
		/// 追加用.
		/// </summary>
		public Palette Missile;

		/// <summary>
		/// パレット.
		/// </summary>
		[Serializable]
		public class Palette
		{
			/// <summary>
			/// 拡散した色.
			/// </summary>
			public Color Diffuse;

			/// <summary>
			/// 光沢色.
			/// </summary>
			public Color Highlight;
		}
	}

	/// <summary>
	/// シールドのカラー.
	/// </summary>
	public ShieldColor Colors;

	/// <summary>
	/// シールドのコライダー.
	/// </summary>
	public CircleCollider2D ShieldCollider;

	public StateKind State = StateKind.None;

	/// <summary>
	/// スピード.
	/// </summary>
	public float Speed = 0.0f;

	private RectTransform _transform;

	void Start()
	{
		_transform = gameObject.GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update()
	{
		switch (this.State)
		{
			// No Control.
			case StateKind.None:
				break;

			// Moving Shield.
			case StateKind.Move:
				this._transform.Translate(0, Speed * Time.deltaTime, 0);

				// setting disappear point.
				if (this._transform.position.y > 11.4f) {
					Destroy (gameObject);
				}
				break;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		switch (other.tag)
		{
			case "fire":
				var monsterFire = other.gameObject.GetComponent<MonsterFireBase>();

				// べつモンスターの弾もあるので 参照を外している.
				if (monsterFire as MonsterFire)
				{
					other.gameObject.GetComponent<MonsterFire>().HitAnimation(_transform.position);
				}

				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.PlayerDamege), 0f, null);
				Destroy(other.gameObject);
				this.State = ShieldScript.StateKind.None;
				Destroy(gameObject);
				break;
		}
	}
}
