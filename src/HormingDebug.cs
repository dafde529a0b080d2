/*
 * Drives a Rigidbody2D through a small state machine. In WarmUp the body steers toward Target
 * until it is close, then stops, switches to Ready and reports its farm to Formation.Positioning.
 * In KickOff it takes Formation.Target as its new target and goes either into Horming, which turns
 * toward that target a little each frame, or into Move, which heads straight down. In any state,
 * leaving the play bounds hands the object to Formation.RemoveEnemy. Steering is shared through
 * GetAngle and SetRotate, which read and write Direction.
 */
using UnityEngine;

public class HormingDebug : MonoBehaviour {
	//--------------------------------
	// DEBUG variable
	//--------------------------------
	public StateKind State;
	public GameObject Target;
	public float Distance;
	public float MaxSpeed;
	public float Speed;
	public float Acceleration;
	public float RotateSpeed;
	public float Angle;
	public Vector2 Direction;
	public FormationScript Formation;
	public FormationScript.FormationKind Farm;
	protected Transform _transform;

	//--------------------------------
	// Unity basic functions
	//--------------------------------
	protected virtual void Awake() {
		_transform = gameObject.transform;
		State = StateKind.None;
		// Nothing in this class moves State away from None, so the body stays still until State is
		// set from outside.
		rigidbody2D.velocity = Vector2.zero;
	}

	protected virtual void Start() {
	}

	protected virtual void Update () {
		switch(State) {
		case StateKind.None: break;
		case StateKind.WarmUp:
			// Speed grows by Acceleration once per frame, not scaled by time, and can overshoot by
			// one step. For example, with MaxSpeed 5, Speed 4.9 and Acceleration 0.5, Speed
			// becomes 5.4.
			if(Speed < MaxSpeed) {
				Speed += Acceleration;
			}
			if(Target != null) {
				// This is a squared distance, so the 0.03 threshold means about 0.17 world units.
				Distance = Vector2.SqrMagnitude(Target.transform.position - _transform.position);
				if(Distance > 0.03f) {
					Angle = GetAngle(Target);
					SetRotate(Angle, Speed);
				} else {
					State = StateKind.Ready;
					rigidbody2D.velocity = Vector2.zero;
					Formation.Positioning(Farm);
				}
			}
			break;
		case StateKind.Ready: break;
		case StateKind.KickOff:
			Target = Formation.Target;
			Speed = 0;
			// Random.Range(0,100) gives 0 to 99, so only 51 to 99 select Horming, which is 49
			// chances out of 100.
			if(Random.Range(0,100) > 50) {
				RotateSpeed = 0.5f;
				State = StateKind.Horming;
			} else {
				State = StateKind.Move;
			}
			break;
		case StateKind.Move:
			if(Speed < MaxSpeed) {
				Speed += Acceleration;
			}
			// -90 degrees is straight down.
			SetRotate(-90f, Speed);
			break;
		case StateKind.Horming:
			if(Speed < MaxSpeed) {
				Speed += Acceleration;
			}
			Angle = GetAngle(Target);
			SetRotate(Angle, Speed);
			break;
		}
		// The removal call repeats every frame for as long as the object stays outside these
		// bounds.
		if(this._transform.position.x < -8f || this._transform.position.x > 8f || this._transform.position.y < -13.8f) {
			Formation.RemoveEnemy(Farm, this.gameObject);
		}
	}

	protected virtual void OnTriggerEnter2D(Collider2D other) {
		switch(other.tag) {
		case "monster":
		case "breakable":
			break;
		}
	}

	//--------------------------------
	// Move functions
	//--------------------------------
	protected virtual float GetAngle(GameObject aTarget) {
		// The current heading comes from Direction. A zero Direction, as after Awake, gives
		// Atan2(0,0) = 0, which points along +x.
		float angle = Mathf.Atan2(Direction.y, Direction.x) * Mathf.Rad2Deg;
		_transform.localRotation = Quaternion.Euler(Vector3.forward * angle);

		// ホーミング角度計算
		Vector3 target= aTarget.transform.position - _transform.position;
		float t = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
		float sa = Mathf.DeltaAngle(angle, t);		// 角度の差

		float ra = angle;
		// DeltaAngle returns the signed shortest difference. With a heading of 90, a target at 100
		// and RotateSpeed 0.5, the result is 90.5. A difference within RotateSpeed keeps the
		// current heading instead of snapping to the target.
		if( Mathf.Abs(sa) > RotateSpeed) {
			ra = (sa > 0) ? ra + RotateSpeed : ra - RotateSpeed;
		}
		return ra;
	}

	protected virtual void SetRotate(float aAngle, float speed) {
		// Direction therefore stores both the heading and the speed, which is how GetAngle
		// recovers the heading on the next frame.
		Direction.x = Mathf.Cos (Mathf.Deg2Rad * aAngle) * speed;
		Direction.y = Mathf.Sin (Mathf.Deg2Rad * aAngle) * speed;
		rigidbody2D.velocity = Direction;
	}

	//--------------------------------
	// StatusKind
	//--------------------------------
	public enum StateKind {
		None,
		WarmUp,
		Ready,
		KickOff,
		Move,
		Horming,
	}
}
