/*
 * Base class for player projectiles. It caches the transform on Awake and leaves movement and hit
 * handling to subclasses. It also provides a shared destruction routine that disables the collider
 * and removes the object after a short delay.
 */
using System.Collections;
using UnityEngine;


public abstract class FriendlyFire : MonoBehaviour{
	/// <summary>
	/// 武器の種類
	/// </summary>
	public enum WeaponKind{
		None = -1,
		Normal = 0,
		MachineGun = 1,
		Shotgun = 2,
		Laser = 3,
		LaserCharge = 4,
		Grenade = 5,
		Bomb = 6,
		GrenadeBlast = 7,
		BombBlast = 8,
	}
	
	
	
	/// <summary>
	/// メソッド名を宣言するクラス
	/// </summary>
	protected struct Method{
		/// <summary>
		/// Must equal the coroutine's method name exactly, because StartCoroutine is called with
		/// this string.
		/// </summary>
		public const string DestroyAnimation = "DestroyAnimation";
	}
	
	/// <summary>
	/// 武器の種類
	/// </summary>
	public WeaponKind fireType;
	
	/// <summary>
	/// 速度
	/// </summary>
	public float Speed;
	
	/// <summary>
	/// ダメージ発生量
	/// </summary>
	public int Damage;
	
	/// <summary>
	/// アタッチされているオブジェクトのゲームオブジェクトの情報
	/// </summary>
	protected Transform _transform;
	
	
	
	protected abstract void Update();
	protected abstract void OnTriggerEnter2D(Collider2D other);
	
	
	
	protected virtual void Awake(){
		// Subclasses move through _transform, so any override of Awake must call this base
		// version.
		_transform = gameObject.transform;
	}
	
	/// <summary>
	/// 武器の種類を取得
	/// </summary>
	/// <returns>武器の種類を返す</returns>
	public virtual WeaponKind GetFireType(){
		return (fireType);
	}
	
	/// <summary>
	/// 衝突時に武器を破壊する処理
	/// </summary>
	public virtual void DestroyStart(){
		// 破壊アニメーション実行
		// 弾を停止したりコライダー切ったりする
		// 上の処理が上手く行かず、「DestroyAnimation」を実行。
		Speed *= 2F;
		// Subclasses move at 1.5 / Speed per second, so doubling Speed halves the travel rate
		// during the 0.1 second delay. The disabled collider blocks further hits meanwhile.
		GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(Method.DestroyAnimation);
	}
	
	
	
	/// <summary>
	/// コルーチンで破壊アニメーションを行う
	/// 弾を消すまでの余韻を持たせている
	/// </summary>
	/// <returns>IEnumerator型を返す</returns>
	IEnumerator DestroyAnimation(){
		yield return new WaitForSeconds(0.1F);
		// 弾を消す
		Destroy(gameObject);
	}
	
	/// <summary>
	/// 武器の種類が引数の武器かを返す。
	/// </summary>
	/// <param name="type">判別したい武器の種類を渡すする</param>
	/// <returns>種類が引数の武器であればtrue、引数の武器でなければfalseを返す</returns>
	public static bool IsWeapon(WeaponKind type){
		// True only for MachineGun, Shotgun, Laser, Grenade and Bomb; None, Normal, LaserCharge
		// and both blast kinds return false.
		switch (type){
			case WeaponKind.MachineGun:
			case WeaponKind.Shotgun:
			case WeaponKind.Laser:
			case WeaponKind.Grenade:
			case WeaponKind.Bomb:
				return (true);
			
			default:
				return (false);
		}
	}
}
