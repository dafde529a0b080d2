/*
 * Drives the player's hero: its weapon state, its automatic firing, what happens when it touches
 * other objects, its hit blinking and its fever mode. Awake takes the controller and carrier from
 * the shared game canvas. Start loads the attack value, shows the standard unit, and after three
 * seconds calls SetStatus(50) through FirstShoting. SetStatus is the hub for switching weapons. It
 * stops any pending delayed start and any repeating fire, then resets the weapon state, shot count
 * and interval, swaps the sprite, and restarts firing through coroutines and Invoke calls that are
 * named by string. ShootAnimation spends shotCount, and Update calls SetStatus(10) once a special
 * weapon has no shots left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主人公クラス.
/// </summary>
public class MainCharacter : MonoBehaviour
{
	/// <summary>
	/// 弾のプレハブ.
	/// </summary>
	[Serializable]
	public class AmmoHangar
	{
		/// <summary>
		/// GetBulletObject indexes Ammos by the WeaponKind's integer value, so the position of each
		/// entry in the list must match that value.
		/// </summary>
		public GameObject Instance;
		public FriendlyFire.WeaponKind State;
		public GameObject Effect;
	}

	/// <summary>
	/// 主人公の通常ユニット.
	/// </summary>
	[Serializable]
	public class NormalUnitHangar
	{
		public Sprite Image;
		public Color ImageColor;
	}

	/// <summary>
	/// 主人公ユニット ハンガー.
	/// </summary>
	[Serializable]
	public class UnitHangar
	{
		/// <summary>
		/// ChangeUnit looks up ItemUnits by list position (the item's integer value), not by this
		/// Type field, so the list order is what counts.
		/// </summary>
		public Define.State.Item Type;
		public Sprite Image;
		public Color ImageColor;
	}

	/// <summary>
	/// Hit lasts for as long as the Penalty coroutine runs. Penalty is started only from Normal, so
	/// a second contact during Hit does not restart the blinking.
	/// </summary>
	public enum HeroStatus
	{
		Normal,
		Hit,
	}

	/// <summary>
	/// 主人公キャラ.
	/// </summary>
	public MainController Controller;

	/// <summary>
	/// キャリアコンテナ.
	/// </summary>
	public CarrierContainer Carrier;

	/// <summary>
	/// オプションコントローラ.
	/// </summary>
	public OptionController Option;

	public GameObject Wedge;

	public GameObject Fever;

	/// <summary>
	/// 弾のプレハブ.
	/// </summary>
	public List<AmmoHangar> Ammos;

	/// <summary>
	/// 主人公標準ユニット.
	/// </summary>
	public NormalUnitHangar NormalUnit;

	/// <summary>
	/// アイテムユニット.
	/// </summary>
	public List<UnitHangar> ItemUnits;

	/// <summary>
	/// 主人公キャラ画像.
	/// </summary>
	public SpriteRenderer PlayerImage;

	/// <summary>
	/// スロー画像.
	/// </summary>
	public GameObject SlowEffect;

	/// <summary>
	/// 現在のステータス
	/// </summary>
	public HeroStatus Status;

	/// <summary>
	/// 攻撃力.
	/// </summary>
	public int Attack = 0;

	/// <summary>
	/// 弾の発射間隔.
	/// </summary>
	static float shootInterval = 0.0f;

	// 各弾ステータスのプレハブ.
	private static GameObject shot;

	/// <summary>
	/// 現在選択中の装備.
	/// </summary>
	public FriendlyFire.WeaponKind weaponState;

	/// <summary>
	/// 弾の残りレベル.
	/// </summary>
	public int shotCount = 30;

	/// <summary>
	/// スローで動いている時間.
	/// </summary>
	private float slowTime = 0.0f;

	/// <summary>
	/// TransForm.
	/// </summary>
	private Transform _transform;

	/// <summary>
	/// Awake replaces any Controller and Carrier set in the inspector with the canvas references,
	/// and hides the Wedge and Fever objects until Penalty or InvokeFever shows them.
	/// </summary>
	void Awake()
	{
		_transform = gameObject.transform;

		Controller = Common.GameCanvas.PlayerController;
		Carrier = Common.GameCanvas.Carrier;
		Wedge.SetActive(false);
		Fever.SetActive(false);
	}

	// Use this for initialization
	void Start()
	{
		// This value is copied into each spawned bullet's FriendlyFire.Damage.
		Attack = Common.Cache.Players.Attack;

		// This is the same call the default branch of SetStatus uses for the standard unit look.
		ChangeUnit(-1);

		// The coroutine is started by name so that it can also be stopped by name.
		StartCoroutine(Method.FirstShoting);
	}

	// Update is called once per frame
	void Update()
	{
		// 攻撃が無くなったら.
		if (weaponState != FriendlyFire.WeaponKind.Normal) {
			// While weaponState is not Normal and shotCount is below 1, SetStatus(10) is called.
			// This repeats every frame until weaponState changes. The default branch never resets
			// shotCount, so its count going negative under the Normal weapon has no effect.
			if (1 > shotCount)
				this.SetStatus(10);
		}

		// スローの時.
		if (GameStateScript.IsSlow()) {
			// slowTime counts down in scaled seconds. When it passes zero, play returns to
			// GamePlay, the slow effect object is destroyed and sound effects are stopped.
			slowTime -= Time.deltaTime;
			if (slowTime < 0.0f) {
				GameStateScript.State = GameStateScript.StateKind.GamePlay;
				slowTime = 0.0f;

				if (null != SlowEffect)
					Destroy (SlowEffect);

				Common.Sound.stopSE(null);
			}
		}
	}

	/// <summary>
	/// Trigger name sent to the Animator each time ChangeUnit runs.
	/// </summary>
	protected struct Mecanim
	{
		public const string Change = "Change";
	}

	/// <summary>
	/// Method names used by StartCoroutine, StopCoroutine, InvokeRepeating and CancelInvoke.
	/// Renaming any of those methods requires renaming the matching constant, or the string calls
	/// will no longer find it.
	/// </summary>
	protected struct Method
	{
		public const string FirstShoting = "FirstShoting";
		public const string StartShooting = "StartShooting";
		public const string StartShootingLaser = "StartShootingLaser";
		public const string StartShootingBomb = "StartShootingBomb";
		public const string ShootAnimation = "ShootAnimation";
		public const string Penalty = "Penalty";
	}

	/// <summary>
	/// Reacts by tag. While GameStateScript.IsFever is set, monster, fire and barricade contacts do
	/// nothing. Items, coins and money are collected in every state.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		switch (other.tag)
		{
		case "monster":
			if (!GameStateScript.IsFever)
			{
				var monster = other.GetComponent<MonsterScript>();
				var damage = monster.Status.Attack;

				// Only non-boss monsters take HitAmmo(50000) on contact. A boss takes no damage
				// from touching the hero.
				if (!monster.IsBoss)
					monster.HitAmmo(50000);
				if (Status == HeroStatus.Normal)
					StartCoroutine(Method.Penalty);
				// Health is lost even while Status is Hit. Only the Penalty restart is skipped in
				// that state.
				Common.GameCanvas.Windows.Main.RemoveHealth(damage, false);
			}
			break;

		case "fire":
			if (!GameStateScript.IsFever)
			{
				var monsterFire = other.gameObject.GetComponent<MonsterFireBase>();

				// べつモンスターの弾もあるので 参照を外している.
				if(monsterFire as MonsterFire) {
					other.gameObject.GetComponent<MonsterFire>().HitAnimation(_transform.position);
				}

				if (Status == HeroStatus.Normal)
					StartCoroutine(Method.Penalty);
				Common.GameCanvas.Windows.Main.RemoveHealth(monsterFire.Attack, monsterFire.IsBoss);
				Destroy(other.gameObject);
			}
			break;

		case "item":
			ItemScript item = other.gameObject.GetComponent<ItemScript>();

			// When both the current weapon and the picked item are weapons, the item goes to the
			// carrier and the weapon stays unchanged, and item.Contact is not called. Options turn
			// on once the carrier reports triple. Any other pickup is applied through SetStatus.
			if (FriendlyFire.IsWeapon(weaponState) && item.IsWeapon())
			{
				// 現在の武器が銃火器かつ、拾った武器が武器なら、オプションを付ける.
				Carrier.AddCarrier(item);
				if (Carrier.IsTriple())
				{
					Option.ActiveSwitch(true);
					Option.SetSprite(PlayerImage.color);
				}
			}
			else
			{
				// 今持っている武器と取ったアイテムが違うなら、付け替える.
				this.SetStatus(item.itemType);
				item.Contact(this.transform.position);
			}
			break;

		case "coin":
			var baseCoin = other.gameObject.GetComponent<Coin>();
			baseCoin.Contact(this.transform.position);
			break;

		case "money":
			var money = other.gameObject.GetComponent<CoinB>();
			money.Contact(this.transform.position);
			break;

		case "barricade":
			if (!GameStateScript.IsFever)
			{
				if (Status == HeroStatus.Normal)
					StartCoroutine(Method.Penalty);
				// A barricade removes 10% of the current health, cut down to an int. Health 95
				// gives 9.5, which becomes 9. Health below 10 gives 0.
				var damage = (int)(Common.GameCanvas.Windows.Main.Health * 0.1f);
				Common.GameCanvas.Windows.Main.RemoveHealth(damage, false);
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// ヒットしている状態?
	/// </summary>
	/// <returns></returns>
	public bool IsHit()
	{
		// MainController reads this to stop horizontal movement while the hero is being hit.
		return Status == HeroStatus.Hit ? true : false;
	}

	/// <summary>
	/// 発射前の動き.
	/// </summary>
	/// <returns></returns>
	IEnumerator FirstShoting()
	{
		// After three seconds of scaled time, the first real weapon setup happens.
		yield return new WaitForSeconds(3.0f);
		this.SetStatus(50);
	}

	/// <summary>
	/// ゲーム内での能力を設定します.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetStatus(int index)
	{
		// The int is cast to the item enum, and any value not matched by a case falls into the
		// default (Normal weapon) branch.
		switch ((Define.State.Item)index)
		{
			// in case machine gun.
			// マシンガンを使うのに切り替える（セット）.
			case Define.State.Item.MachineGun:
				// A Laser or Bomb start is delayed by a coroutine that later starts StartShooting.
				// Stopping that coroutine here keeps it from adding a second InvokeRepeating after
				// the switch. StopShooting then clears any StartShooting in progress and any
				// repeating fire.
				if (weaponState == FriendlyFire.WeaponKind.Laser) {
					StopCoroutine(Method.StartShootingLaser);
				}
				else if (weaponState == FriendlyFire.WeaponKind.Bomb) {
					StopCoroutine(Method.StartShootingBomb);
				}

				weaponState = FriendlyFire.WeaponKind.MachineGun;
				// Thirty ShootAnimation calls before Update reverts the weapon. Each call fires
				// two machine-gun bullets but counts once.
				shotCount = 30;
				shootInterval = Common.GameCanvas.Level.WeaponInterval.MachineGun;
				this.StopShooting();
				ChangeUnit((int)Define.State.Item.MachineGun);
				StartCoroutine(Method.StartShooting);
				break;

				// in case shotgun.
				// ショットガンを使うのに切り替える（セット）.
				case Define.State.Item.ShotGun:
				if (weaponState == FriendlyFire.WeaponKind.Laser) {
					StopCoroutine(Method.StartShootingLaser);
				}
				else if (weaponState == FriendlyFire.WeaponKind.Bomb) {
					StopCoroutine(Method.StartShootingBomb);
				}

				weaponState = FriendlyFire.WeaponKind.Shotgun;
				// Six shotgun shots, each fired every ShotGun interval after the 0.2 second start
				// delay.
				shotCount = 6;
				shootInterval = Common.GameCanvas.Level.WeaponInterval.ShotGun;
				StopShooting();

				ChangeUnit((int)Define.State.Item.ShotGun);
				StartCoroutine(Method.StartShooting);
				break;

				// in case laser.
				// レーザーを使うのに切り替える（セット）.
				case Define.State.Item.Laser:
				// Picking up a Laser while already on Laser cancels the pending delayed start, so
				// firing begins again from the full 0.5 plus 0.2 second delay.
				if (weaponState == FriendlyFire.WeaponKind.Laser) {
					StopCoroutine(Method.StartShootingLaser);
				}
				else if (weaponState == FriendlyFire.WeaponKind.Bomb) {
					StopCoroutine(Method.StartShootingBomb);
				}

				weaponState = FriendlyFire.WeaponKind.Laser;
				// A single laser shot, after which Update reverts the weapon.
				shotCount = 1;
				shootInterval = Common.GameCanvas.Level.WeaponInterval.Laser;
				StopShooting();

				ChangeUnit((int)Define.State.Item.Laser);
				StartCoroutine(Method.StartShootingLaser);
				break;

				// in case grenade.
				// グレネードを使うのに切り替える（セット）.
				case Define.State.Item.Grenade:
				if (weaponState == FriendlyFire.WeaponKind.Laser) {
					StopCoroutine(Method.StartShootingLaser);
				}
				else if (weaponState == FriendlyFire.WeaponKind.Bomb) {
					StopCoroutine(Method.StartShootingBomb);
				}

				weaponState = FriendlyFire.WeaponKind.Grenade;
				// Six grenade shots at the Grenader interval.
				shotCount = 6;
				shootInterval = Common.GameCanvas.Level.WeaponInterval.Grenader;
				StopShooting();

				ChangeUnit((int)Define.State.Item.Grenade);
				StartCoroutine(Method.StartShooting);
				break;

				// in case bomb.
				// ボムを使うのに切り替える（セット）.
				case Define.State.Item.Bomb:
				if (weaponState == FriendlyFire.WeaponKind.Laser) {
					StopCoroutine(Method.StartShootingLaser);
				}
				else if (weaponState == FriendlyFire.WeaponKind.Bomb) {
					StopCoroutine(Method.StartShootingBomb);
				}

				weaponState = FriendlyFire.WeaponKind.Bomb;
				// A single bomb shot, started only after the one second wait in StartShootingBomb.
				shotCount = 1;
				shootInterval = Common.GameCanvas.Level.WeaponInterval.Bomb;
				StopShooting();

				ChangeUnit((int)Define.State.Item.Bomb);
				StartCoroutine(Method.StartShootingBomb);
				break;

				// in case wall recovery.
				// バリアを取った時の回復アイテム2.
				case Define.State.Item.WallRecovery:
					// Wall recovery restores health and changes the unit's look, but leaves
					// weaponState, shotCount and firing unchanged.
					Common.GameCanvas.Windows.Main.HealthIconPush();
				Common.GameCanvas.Windows.Main.RecoveryHealth(5);
				ChangeUnit((int)Define.State.Item.WallRecovery);
				break;

				// in case slow.
				// スローアイテム.
				case Define.State.Item.Slow:
				// The state is set to Slow on every pickup, but the effect object is created only
				// when no slow is running (slowTime is 0). A repeated pickup just resets the timer
				// to 10. For example, picking up at 0 s and again at 4 s makes the slow end at
				// about 14 s.
				GameStateScript.State = GameStateScript.StateKind.Slow;
				if (slowTime == 0)
				{
					ChangeUnit((int)Define.State.Item.Slow);
					SlowEffect = Common.LoadGameObject(Common.GameCanvas.Item.Slow, 0, 0, 0, Quaternion.identity);
					SlowEffect.transform.parent = Common.GameCanvas.Container.Effect.transform;
				}
				slowTime = 10;
				break;

				// アイテム>ハート
				case Define.State.Item.Heart:
				// A heart pickup only raises the shared counter and swaps the unit's look. Weapon
				// and firing are unchanged.
				Scoring.getHeart++;
				ChangeUnit((int)Define.State.Item.Heart);
				break;

				// in case normal laser.
				// それ以外なら標準装備に.
			default:
				// The fallback resets to the Normal weapon. shotCount is left as it is because
				// Update ignores it for Normal.
				if (weaponState == FriendlyFire.WeaponKind.Laser) {
					StopCoroutine(Method.StartShootingLaser);
				}
				else if (weaponState == FriendlyFire.WeaponKind.Bomb) {
					StopCoroutine(Method.StartShootingBomb);
				}

				weaponState = FriendlyFire.WeaponKind.Normal;
				shootInterval = Common.GameCanvas.Level.WeaponInterval.Normal;
				StopShooting();
				ChangeUnit(-1);
				StartCoroutine(Method.StartShooting);
				break;
		}
	}

	/// <summary>
	/// 開始時.
	/// </summary>
	/// <returns></returns>
	IEnumerator StartShooting()
	{
		// The 0.2 second wait is added to the interval before the first shot. With an interval of
		// 0.1, the first shot comes 0.3 s after the switch. InvokeRepeating reads the shared
		// static shootInterval at this moment.
		yield return new WaitForSeconds(0.2f);
		InvokeRepeating(Method.ShootAnimation, shootInterval, shootInterval);
	}

	/// <summary>
	/// 弾発射アニメーション.
	/// </summary>
	void ShootAnimation()
	{
		// Shots are fired and counted only while IsPlay() is true, so ammo is not spent at other
		// times.
		if (GameStateScript.IsPlay())
		{
			var ammo = GetBulletObject(weaponState);

			ammo.transform.parent = Common.GameCanvas.Container.Ammo.transform;
			if (Option.IsActive)
			{
				// Each active option funnel gets its own copy of the bullet that was just spawned.
				Option.SetAmmo(ammo);
			}

			shotCount--;
		}
	}

	/// <summary>
	/// 弾を取得します.
	/// </summary>
	/// <returns>弾.</returns>
	/// <param name="type">WeaponKind</param>
	GameObject GetBulletObject(FriendlyFire.WeaponKind type)
	{
		// Bullets and muzzle effects spawn at the hero's x and y with z 0. Each weapon kind plays
		// its own sound.
		GameObject ammoObj = null;

		float x = _transform.position.x;
		float y = _transform.position.y;
		float z = 0;

		Quaternion quate = Quaternion.identity;

		var arr = (int)type;
		
		switch (type)
		{
			// 通常武器.
			case FriendlyFire.WeaponKind.Normal:
				ammoObj = Common.LoadGameObject(Ammos[arr].Instance, x, y, z, quate);
				Common.LoadGameObject(Ammos[arr].Effect, x, y, z, quate).transform.parent = Common.GameCanvas.Container.Effect.transform;
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.WeaponNormal), 0f, null);
				break;

			// 機関銃.
			case FriendlyFire.WeaponKind.MachineGun:
				// The machine gun spawns two bullets, 0.5 units to each side. This method parents
				// and sets Damage on the second one itself, because the caller and the code below
				// handle only the returned first bullet.
				ammoObj = Common.LoadGameObject(Ammos[arr].Instance, x - 0.5f, y, z, quate);
				GameObject ammoObj2 = Common.LoadGameObject(Ammos[arr].Instance, x + 0.5f, y, z, quate);
				ammoObj2.transform.parent = Common.GameCanvas.Container.Ammo.transform;
				FriendlyFire ff = ammoObj2.GetComponent<FriendlyFire>();
				ff.Damage = this.Attack;
				Common.LoadGameObject(Ammos[arr].Effect, x, y, z, quate).transform.parent = Common.GameCanvas.Container.Effect.transform;
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.WeaponMachine), 0f, null);
				break;

			// ショットガン.
			case FriendlyFire.WeaponKind.Shotgun:
				ammoObj = Common.LoadGameObject(Ammos[arr].Instance, x, y, z, quate);
				Common.LoadGameObject(Ammos[arr].Effect, x, y, z, quate).transform.parent = Common.GameCanvas.Container.Effect.transform;
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.WeaponShotgun), 0f, null);
				break;

			// レーザー.
			case FriendlyFire.WeaponKind.Laser:
				ammoObj = Common.LoadGameObject(Ammos[arr].Instance, x, y, z, quate);
				Common.LoadGameObject(Ammos[arr].Effect, x, y, z, quate).transform.parent = Common.GameCanvas.Container.Effect.transform;
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.WeaponLaser), 0f, null);
				break;

				// in case laser charge - it does not exit at present.
			case FriendlyFire.WeaponKind.LaserCharge:
				// LaserCharge spawns nothing and leaves ammoObj null.
				break;

			// グレネード.
			case FriendlyFire.WeaponKind.Grenade:
				ammoObj = Common.LoadGameObject(Ammos[arr].Instance, x, y, z, quate);
				Common.LoadGameObject(Ammos[arr].Effect, x, y, z, quate).transform.parent = Common.GameCanvas.Container.Effect.transform;
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.WeaponGrenade), 0f, null);
				break;

			// ボム.
			case FriendlyFire.WeaponKind.Bomb:
				ammoObj = Common.LoadGameObject(Ammos[arr].Instance, x, y, z, quate);
				Common.LoadGameObject(Ammos[arr].Effect, x, y, z, quate).transform.parent = Common.GameCanvas.Container.Effect.transform;
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.WeaponGrenadeBomb), 0f, null);
				break;
		}

		// 攻撃力を取る(オプションに適用されない).
		if (ammoObj != null)
		{
			// The hero's Attack is written into the returned bullet's Damage.
			var ff = ammoObj.GetComponent<FriendlyFire>();
			ff.Damage = this.Attack;
		}

		// 撃ちたくない場合ヌルを払う.
		return ammoObj;
	}

	/// <summary>
	/// 配置ユニットを変更します.
	/// </summary>
	/// <param name="aType">配置ユニット.</param>
	private void ChangeUnit(int aType)
	{
		// Every call fires the Change animation trigger, even when the unit stays the same.
		var type = (Define.State.Item)aType;
		var anim = GetComponent<Animator>();
		anim.SetTrigger(Mecanim.Change);

		switch (type)
		{
			// 機関銃、ショットガン、レーザー、グレネード、ボムの場合.
			case Define.State.Item.MachineGun:
			case Define.State.Item.ShotGun:
			case Define.State.Item.Laser:
			case Define.State.Item.Grenade:
			case Define.State.Item.Bomb:
			case Define.State.Item.Slow:
			case Define.State.Item.WallRecovery:
			case Define.State.Item.Heart:
				// ItemUnits needs an entry at the integer value of every item listed above.
				// Options are switched on here only when Carrier.MoreTriple reports true, but they
				// are recoloured in every case.
				PlayerImage.sprite = ItemUnits[aType].Image;
				PlayerImage.color = ItemUnits[aType].ImageColor;
				if (Carrier.MoreTriple((int)type))
				{
					Option.ActiveSwitch(true);
				}

				Option.SetSprite(PlayerImage.color);
				break;

			// 標準ユニットの場合.
			default:
				// The standard unit always turns the options off.
				PlayerImage.sprite = NormalUnit.Image;
				PlayerImage.color = NormalUnit.ImageColor;

				Option.SetSprite(PlayerImage.color);
				Option.ActiveSwitch(false);
				break;
		}

		// Any banner ad that is showing is hidden on each unit change.
		if (Common.Advert.isShowBanner)
		{
			Common.Advert.HideBanner();
		}
	}

	/// <summary>
	/// レーザー発射待ち.
	/// </summary>
	/// <returns></returns>
	IEnumerator StartShootingLaser()
	{
		// The total delay before the first laser shot is 0.5 s here, plus 0.2 s in StartShooting,
		// plus the Laser interval.
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(Method.StartShooting);
	}

	/// <summary>
	/// ボム発射待ち.
	/// </summary>
	/// <returns></returns>
	IEnumerator StartShootingBomb()
	{
		// The bomb's first shot comes after 1.0 s plus 0.2 s plus the Bomb interval.
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(Method.StartShooting);
	}

	/// <summary>
	/// 弾発射、終了.
	/// </summary>
	void StopShooting()
	{
		// StopCoroutine with a string stops only coroutines that were started with that same
		// string, which is why every start uses the Method constants.
		StopCoroutine (Method.StartShooting);
		CancelInvoke (Method.ShootAnimation);
	}

	/// <summary>
	/// ペナルテイ.
	/// </summary>
	/// <returns></returns>
	IEnumerator Penalty()
	{
		// The hero blinks ten times, 0.1 s apart, for about one second. Alpha follows i % 2, so 0,
		// 1, 0 and so on, and it ends at 1 when i is 9, leaving the sprite visible. Status goes
		// back to Normal only after that.
		Status = HeroStatus.Hit;
		Wedge.SetActive(true);

		Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.PlayerDamege), 0f, null);

		for (var i = 0; 10 > i; i++)
		{
			var col = PlayerImage.color;
			col.a = i % 2;
			PlayerImage.color = col;
			yield return new WaitForSeconds(0.1f);
		}

		Wedge.SetActive(false);
		Status = HeroStatus.Normal;
	}

	/// <summary>
	/// フィーバータイム開始.
	/// </summary>
	public void InvokeFever()
	{
		// フィーバータイム開始.
		Scoring.Fever = 0;
		// While IsFever is true, OnTriggerEnter2D ignores damage contacts. The state speed is set
		// to 3.0, the main window speed to 0.025 (0.25 × 0.1) and the barricade speed to 0.5.
		GameStateScript.IsFever = true;
		Fever.SetActive(true);
		Common.GameCanvas.State.ChangeSpeed(3.0f);
		Common.GameCanvas.Windows.Main.ChangeSpeed(0.25f * 0.1f);
		Common.GameCanvas.Windows.Main.FeverIcon.Fever(true);
		Common.GameCanvas.Barricade.ChangeSpeed(0.50f);
		Common.GameCanvas.HeadUp.ShowFever();

		// 10秒後にキャンセル.
		StartCoroutine(
			Common.DelayAction(
				10.0f,
				() => 
				{
					// The restore values are 1.0, 0.1 and 1.5, and the fever bar is reset to 0.
					// Each call schedules its own restore, so a second call within 10 s still ends
					// when the first call's timer runs out.
					GameStateScript.IsFever = false;
					Fever.SetActive(false);
					Common.GameCanvas.State.ChangeSpeed(1.0f);
					Common.GameCanvas.Windows.Main.ChangeSpeed(0.1f);
					Common.GameCanvas.Windows.Main.FeverIcon.Fever(false);
					Common.GameCanvas.Barricade.ChangeSpeed(1.5f);
					Common.GameCanvas.HeadUp.CloseFever();

					Common.GameCanvas.Windows.Main.SetFeverBar(0);
				}
			)
		);
	}
}
