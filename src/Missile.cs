/*
 * Homing missile steered through its Rigidbody2D velocity instead of by translation; it keeps
 * running while the game is paused. Each frame it speeds up toward MaxSpeed and turns toward its
 * target. When it has no target, it takes a random default target from Fever. On leaving the play
 * area it hands its trail to the ammo container to fade out, then destroys itself. A hit deals
 * Damage and switches to a new random target without destroying the missile.
 */
using UnityEngine;

/// <summary>
/// ミサイルクラス
/// </summary>
public class Missile : FriendlyFire
{
	/// <summary>
	/// 移動制御
	/// </summary>
	[System.Serializable]
	public class MovingControl
	{
		public GameObject Target;	// 目標
		public float MaxSpeed;		// 最大速度
		public float Acceleration;	// 加速度
		public float RotateSpeed;	// 回転速度
	}

	public MovingControl Control;		// 移動制御情報
	public FeverScript Fever;			// フィーバースクリプト
	public GameObject Trail;			// 軌跡

	/// <summary>
	/// 開始時の処理
	/// </summary>
	protected virtual void Start(){
	}

	/// <summary>
	/// 度ごとの処理
	/// </summary>
	protected override void Update(){
		// Acceleration is added once per frame, not scaled by deltaTime, and the last step can go
		// past MaxSpeed.
		if (Speed < Control.MaxSpeed){
			Speed = Speed + Control.Acceleration;
		}
		if (Control.Target != null){
			SetRotate();
		} else{
			Control.Target = Fever.RandomDefaultTarget();
		}
		if(_transform.position.y < -10.5F || _transform.position.y > 10.5F || _transform.position.x > 7.5F || _transform.position.x < -7.5F){
			//　軌跡のパーティクルを放置して消す。
			Trail.transform.parent = Common.GameCanvas.Container.Ammo.transform;
			ParticleDetacherWithCall detacher = Trail.GetComponent<ParticleDetacherWithCall>();
			detacher.Detach(3F);
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// モンスターとの衝突時の処理
	/// </summary>
	/// <param name="other">衝突した対象物のデータ</param>
	protected override void OnTriggerEnter2D(Collider2D other){
		switch (other.tag){
			case "monster":
			case "breakable":
				MonsterBase monster = other.GetComponent<MonsterBase>();
				monster.HitAmmo(Damage);
				Control.Target = Fever.RandomDefaultTarget ();
				break;
		}
	}

	/// <summary>
	/// 角度の追従
	/// </summary>
	private void SetRotate()
	{
		// With zero velocity Atan2 returns 0, so the missile's starting heading is along +x.
		float now_angle = Mathf.Atan2 (this.rigidbody2D.velocity.y, this.rigidbody2D.velocity.x) * Mathf.Rad2Deg;
		this._transform.localRotation = Quaternion.Euler (Vector3.forward * now_angle);

		Vector3 target_vec = Control.Target.transform.position - this.transform.position;
		float target_angle = Mathf.Atan2 (target_vec.y, target_vec.x) * Mathf.Rad2Deg;
		float delta_angle = Mathf.DeltaAngle (now_angle, target_angle);

		float new_angle = now_angle;
		// The turn is capped at RotateSpeed degrees per frame. Example: heading 90, target at 30,
		// delta -60, RotateSpeed 10, so the new heading is 80. A delta within RotateSpeed keeps
		// the current heading.
		if (Mathf.Abs (delta_angle) > Control.RotateSpeed) {
			new_angle = delta_angle > 0 ? now_angle + Control.RotateSpeed : now_angle - Control.RotateSpeed;
		}
		
		float new_x = Mathf.Cos(Mathf.Deg2Rad * new_angle) * Speed;
		float new_y = Mathf.Sin(Mathf.Deg2Rad * new_angle) * Speed;
		this.rigidbody2D.velocity = new Vector2 (new_x, new_y);
	}
}
