/*
 * Drives one enemy from entry to death. Update advances a movement state machine: WarmUp flies to
 * a formation slot, Ready waits, KickOff picks a dive or a homing run, and Move and Horming steer.
 * Update also removes the enemy once it leaves the screen. A timer started in Start fires bullets
 * at random. HitAmmo and HitBombBlast lower health, then either play damage feedback or start
 * DestroyMonster, which spawns effects, drops items and posts a height-scaled score. The _end flag
 * stops all of this after death or exit, and subclasses supply the break and resist effects.
 */
using UnityEngine;
using System.Collections;
using System;


public abstract class MonsterScript : MonsterBase
{
	#region field
	protected Transform _transform;
	/// <summary>
	/// Set once, on death or on leaving the screen; Update and both hit handlers check it, so
	/// removal and scoring run only once.
	/// </summary>
	protected bool _end;
	#endregion


	#region serialize
	public Animator EnemyAnimator;
	public Effects Effect;
	public EnemyStatus Status;
	public Shoots Shoot;
	public MovingControl Control;
	public UnitControl Unit;
	#endregion
	#region enums
	#region enums - serialize
	[System.Serializable]
	public class Effects
	{
		public GameObject Destroy;
		public Animator Core;
	}
	[System.Serializable]
	public class EnemyStatus
	{
		public int Type;
		public GameObject HealthBar;
		public int HealthMax;
		public int Health;
		public int Attack;
		public int Score;
	}
	[System.Serializable]
	public class Shoots
	{
		public MonsterFire.AmmoKind Type;
		public GameObject Ammo;
		public float Interval;
		public int Probability;
	}
	[System.Serializable]
	public class MovingControl
	{
		public StateKind State;
		public GameObject Target;
		/// <summary>
		/// Squared distance to Target, so thresholds are squared too: 0.1 is about 0.32 units and
		/// 20 about 4.5 units.
		/// </summary>
		public float Distance;
		public float MaxSpeed;
		public float Speed;
		public float Acceleration;
		public float RotateSpeed;
		public float Angle;
		public Vector2 Direction;
	}
	[System.Serializable]
	public class UnitControl
	{
		public FormationScript Formation;
		public FormationScript.FormationKind Farm;
	}
	#endregion
	#region others
	/// <summary>
	/// Update moves WarmUp to Ready on reaching the target, Ready to KickOff after 1.5 s, and
	/// KickOff to Move or Horming; Horming falls back to Move when close. None leaves the enemy
	/// unmoved by Update.
	/// </summary>
	public enum StateKind
	{
		None,
		WarmUp,
		Ready,
		KickOff,
		Move,
		Horming,
	}

	protected enum Mecanim
	{
		Damage,
	}
	#endregion
	/// <summary>
	/// Names passed to InvokeRepeating, CancelInvoke and StartCoroutine, which look methods up by
	/// string, so they must match the method names exactly.
	/// </summary>
	protected struct Method
	{
		public const string DestroyMonster = "DestroyMonster";
		public const string ShootAnimation = "ShootAnimation";
	}
	#endregion
	
	#region abstract method
	protected abstract void PlayBreak();
	protected abstract void PlayResist();
	#endregion
	#region Unity method
	protected virtual void Awake()
	{
		_transform = this.gameObject.transform;
		EnemyAnimator = this.GetComponent<Animator>();
		if (EnemyAnimator != null)
		{
			EnemyAnimator.enabled = false;
		}
		_end = false;
	}

	protected virtual void Start()
	{
		Status.Health = Status.HealthMax;

		StartCoroutine(Common.DelayAction(UnityEngine.Random.Range(0f, 1f), () =>
		{
			if (EnemyAnimator != null)
			{
				EnemyAnimator.enabled = true;
			}
		}));


		StartShooting();
	}

	protected virtual void Update()
	{
		if(!_end && GameStateScript.IsPlay())
		{
			//移動系 -----------

			switch (Control.State)
			{
				case StateKind.WarmUp:
					if (Control.Speed < Control.MaxSpeed)
					{
						Control.Speed += Control.Acceleration;
					}

					if (Control.Target != null)
					{
						// Flies toward the formation slot, turning at most RotateSpeed degrees per
						// frame while speeding up to MaxSpeed.
						Control.Distance = Vector2.SqrMagnitude(Control.Target.transform.position - _transform.position);
						if (Control.Distance > 0.1f)
						{
							Control.Angle = GetAngle(Control.Target);
							SetRotate(Control.Angle, Control.Speed);
						}
						else
						{
							// On arrival the enemy stops and the formation positions this unit;
							// after 1.5 s KickOff starts, unless the state changed meanwhile.
							Control.State = StateKind.Ready;
							rigidbody2D.velocity = Vector2.zero;
							Unit.Formation.Positioning(Unit.Farm);

							StartCoroutine(Common.DelayAction(1.5f, () =>
							{
								if (Control.State == StateKind.Ready)
								{
									Control.State = StateKind.KickOff;
								}
							}));
						}
					}
					break;

				// Runs for a single frame: it retargets to the formation's target, zeroes speed so
				// the next state accelerates from rest, and sets slow turning.
				case StateKind.KickOff:
					Control.Target = Unit.Formation.Target;
					Control.Speed = 0;
					Control.RotateSpeed = 0.3f;
					// Values 51..99 choose homing, so about 49 in 100 enemies home and the rest
					// dive straight down.
					if (UnityEngine.Random.Range(0, 100) > 50)
					{
						Control.Direction = Vector2.up * -1f;
						Control.State = StateKind.Horming;
					}
					else
					{
						Control.Angle = -90;
						Control.State = StateKind.Move;
					}
					break;

				case StateKind.Move:
					if (Control.Speed < Control.MaxSpeed)
					{
						Control.Speed += Control.Acceleration;
					}
					SetRotate(Control.Angle, Control.Speed);
					break;

				case StateKind.Horming:
					if (Control.Speed < Control.MaxSpeed)
					{
						Control.Speed += Control.Acceleration;
					}
					// Homing stops within a squared distance of 20, and Move then keeps the last
					// heading; Target must be non-null in this state.
					Control.Distance = Vector2.SqrMagnitude(Control.Target.transform.position - _transform.position);
					if (Control.Distance > 20f)
					{
						Control.Angle = GetAngle(Control.Target);
						SetRotate(Control.Angle, Control.Speed);
					}
					else
					{
						Control.RotateSpeed = 0;
						Control.State = StateKind.Move;
					}
					break;
			}
			//移動系 ここまで -----------

			if (IsScreenOut())
			{
				// An off-screen enemy leaves through its formation when it has one, otherwise it
				// is destroyed directly; no score is given.
				_end = true;
				if (Unit.Formation != null && Unit.Farm != null)
				{
					Unit.Formation.RemoveEnemy(Unit.Farm, this.gameObject);
				}
				else
				{
					GameObject.Destroy(this.gameObject);
				}
			}

		}

	}
	#endregion
	
	#region shot method
	public void StartShooting()
	{
		InvokeRepeating(Method.ShootAnimation, 1f, Shoot.Interval);
	}
	
	protected virtual void StopShooting()
	{
		CancelInvoke(Method.ShootAnimation);
	}
	
	protected virtual void ShootAnimation()
	{
		// Range(0, 101) yields 0..100, so Probability 30 fires on 30 of 101 rolls, 0 never fires,
		// and above 100 always fires.
		int temp = UnityEngine.Random.Range(0, 101);

		if (temp < Shoot.Probability)
		{
			if (GameStateScript.State == GameStateScript.StateKind.GamePlay || GameStateScript.IsSlow())
			{
				Vector3 posi = _transform.position;
				
				GameObject tempObj = Common.LoadGameObject(Shoot.Ammo, posi.x, posi.y, posi.z, Quaternion.identity);
				MonsterFire fire = tempObj.GetComponent<MonsterFire>();
				fire.transform.parent = Common.GameCanvas.Container.Ammo.transform;
				fire.Attack = Status.Attack;
				// The AmmoKind value is used as the sound index, so its member order matters.
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Shoot.Type));
			}
		}
	}
	#endregion

	#region common
	/// <summary>
	/// true restores the stored velocity scaled only by the slow factor; false freezes the body.
	/// </summary>
	public void SetMoving(bool aEnable)
	{
		if (aEnable)
		{
			rigidbody2D.velocity = Control.Direction * SlowFactor();
		}
		else
		{
			rigidbody2D.velocity = Vector2.zero;
		}
	}
	protected float SlowFactor()
	{
		return (GameStateScript.State == GameStateScript.StateKind.Slow) ? 0.5f : 1;
	}

	protected virtual void SetHealthBar(float aRate)
	{
		if (Status.HealthBar != null)
		{
			Transform barTrans = Status.HealthBar.transform;
			Vector3 tempScale = barTrans.localScale;
			tempScale.x = aRate;
			barTrans.localScale = tempScale;
		}
	}
	
	/// <summary>
	/// Damage is clamped so health stays in 0..HealthMax, and a negative aDamage heals up to the
	/// maximum. Reaching 0 plays the break effect, stops shooting and starts DestroyMonster.
	/// </summary>
	public override void HitAmmo(int aDamage)
    {
        if (!_end)
        {
            Status.Health = Mathf.Clamp(Status.Health - aDamage, 0, Status.HealthMax);
            if (Status.Health < 1)
            {
                _end = true;
                SetHealthBar(0f);
                PlayBreak();
                StopShooting();
                StartCoroutine(Method.DestroyMonster);
            }
            else
            {
                SetHealthBar((float)Status.Health / (float)Status.HealthMax);
                StartCoroutine(DamageAnimation());
            }
        }
    }

	/// <summary>
	/// Same as HitAmmo, except that a kill skips PlayBreak.
	/// </summary>
	public override void HitBombBlast(int aDamage)
    {
        if (!_end)
        {
            Status.Health = Mathf.Clamp(Status.Health - aDamage, 0, Status.HealthMax);
			if (Status.Health < 1)
			{
				_end = true;
				SetHealthBar(0f);
				StopShooting();
				StartCoroutine(Method.DestroyMonster);
			}
			else
			{
				SetHealthBar((float)Status.Health / (float)Status.HealthMax);
				StartCoroutine(DamageAnimation());
			}
		}
	}

	protected virtual IEnumerator DestroyMonster()
	{
		Vector3 tempPosi = _transform.position;
		
		if (Effect.Destroy != null)
		{
			GameObject effect = Common.LoadGameObject(Effect.Destroy, tempPosi.x, tempPosi.y, tempPosi.z, Quaternion.identity);
			effect.transform.parent = Common.GameCanvas.Container.Effect.transform;
		}

		yield return new WaitForSeconds(0.2f);

		Common.GameCanvas.Item.RandomCreate(tempPosi);
		Common.GameCanvas.Monster.CreateScoreBoard(tempPosi, Status.Score, 0, 0f);
		// Score scales with the height at death. Score 100 with a factor of 1.5 gives 150 on board
		// kind 1, and with 0.8 gives 80 on kind 2. At exactly 1 no second board appears, but 100
		// is still passed to SetMonsterScore.
		float tempLength = Scoring.GetMonsterLength(tempPosi.y);
		int scoreTemp = Mathf.FloorToInt(Status.Score * tempLength);

		if (tempLength > 1f)
		{
			Common.GameCanvas.Monster.CreateScoreBoard(tempPosi, scoreTemp, 1, 1.5f);
		}
		else if(tempLength < 1f)
		{
			Common.GameCanvas.Monster.CreateScoreBoard(tempPosi, scoreTemp, 2, 1.5f);
		}

		Scoring.SetMonsterScore(scoreTemp);

		if (Unit.Formation != null && Unit.Farm != null)
		{
			Unit.Formation.RemoveEnemy(Unit.Farm, this.gameObject);
		}
		else
		{
			GameObject.Destroy(this.gameObject);
		}
	}

	protected virtual IEnumerator DamageAnimation()
	{
		if (null != Effect.Core)
		{
			Effect.Core.SetTrigger(Mecanim.Damage.ToString());
		}
		PlayResist();
		yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// Culls only at the sides and the bottom; there is no top bound, so enemies entering from
	/// above are kept.
	/// </summary>
	protected bool IsScreenOut()
	{
		if(_transform.position.x < -8f ||
		   _transform.position.x > 8f ||
		   _transform.position.y < -13.8f)
		{
			return true;
		}
		return false;
	}

	#endregion
	#region rotate
	/// <summary>
	/// Turns the current heading, read from Direction, toward the target by at most RotateSpeed
	/// degrees. For example, heading -90 with the target at 0 and RotateSpeed 0.3 gives -89.7. When
	/// the gap is already within RotateSpeed, the heading is returned unchanged.
	/// </summary>
	protected virtual float GetAngle(GameObject aTarget)
	{
		float org = Mathf.Atan2(Control.Direction.y, Control.Direction.x) * Mathf.Rad2Deg;
		var v = aTarget.transform.position - _transform.position;
		var tar = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
		var delta = Mathf.DeltaAngle(org, tar);
		var nextangle = org;
		if (Mathf.Abs(delta) > Control.RotateSpeed)
		{
			nextangle = delta > 0 ? nextangle + Control.RotateSpeed : nextangle - Control.RotateSpeed;
		}
		return nextangle;
	}

	/// <summary>
	/// Turns aAngle and speed into Direction, which then holds the velocity, and applies it with
	/// the slow factor and a 1.5 boost during fever.
	/// </summary>
	protected virtual void SetRotate(float aAngle, float speed)
	{
		Control.Direction.x = Mathf.Cos(aAngle * Mathf.Deg2Rad) * speed;
		Control.Direction.y = Mathf.Sin(aAngle * Mathf.Deg2Rad) * speed;
		float feverFactor = GameStateScript.IsFever ? 1.5f : 1f;
		rigidbody2D.velocity = Control.Direction * SlowFactor() * feverFactor;
	}
	#endregion


}
