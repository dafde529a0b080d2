/*
 * Straight-falling enemy bullet: each unpaused frame it moves down by Speed, scaled by the slow
 * and fever factors, and it is destroyed below y -10.8. An optional muzzle effect is spawned at
 * start, and HitAnimation swaps the bullet for a hit effect.
 */
using UnityEngine;


public class MonsterFire : MonsterFireBase
{
	#region field
	private const string _shotAnimation = "ShotAnimation";
	#endregion


	#region serialize
	public GameObject shotEffect = null;
	public GameObject hitEffect = null;
	public AmmoKind shotType;
	public float Speed;
	#endregion
	#region enums
	/// <summary>
	/// Its integer value doubles as a sound index in MonsterScript, so member order matters.
	/// </summary>
	public enum AmmoKind
	{
		FireA,
		FireB,
		FireC,
		FireD,
	}
	#endregion


	#region Unity method

	protected virtual void Start()
	{
		StartCoroutine(_shotAnimation);
	}

	protected virtual void Update()
	{

		if (GameStateScript.State != GameStateScript.StateKind.Pause)
		{
			float slow = GameStateScript.IsSlow() ? 0.5f : 1f;
			float fever = GameStateScript.IsFever ? 1.5f : 1f;
			
			// Translate works in local space, so a rotated bullet falls along its own down axis.
			_transform.Translate(0f, -Speed * Time.deltaTime * slow * fever, 0f);
			
			if (_transform.position.y < -10.8f)
			{
				GameObject.Destroy(this.gameObject);
			}
		}
	}

	protected virtual void ShotAnimation()
	{
		if (shotEffect != null)
		{
			GameObject tempObj = Instantiate(shotEffect, this.transform.position, Quaternion.identity) as GameObject;
			tempObj.transform.parent = Common.GameCanvas.Container.Ammo.transform;
		}
	}
	#endregion
	#region common method

	public virtual void HitAnimation(Vector3 position)
	{
		// hitEffect must be assigned; the bullet removes itself after spawning the effect.
		GameObject tempObj = Instantiate(hitEffect, position, Quaternion.identity) as GameObject;
		tempObj.transform.parent = Common.GameCanvas.Container.Effect.transform;
		GameObject.Destroy(this.gameObject);
	}
	#endregion

}
