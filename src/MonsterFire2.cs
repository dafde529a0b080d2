/*
 * Enemy bullet that moves MovX sideways and MovY downward per second, scaled by slow and fever,
 * and is destroyed below y -10.8.
 */
using UnityEngine;


public class MonsterFire2 : MonsterFireBase
{
	#region common field
	public float MovX;
	public float MovY;
	public bool IsBounce;
	#endregion


	#region Unity method
	protected virtual void Update()
	{
		if (GameStateScript.State != GameStateScript.StateKind.Pause)
		{
			float slow = GameStateScript.IsSlow() ? 0.5f : 1f;
			float fever = GameStateScript.IsFever ? 1.5f : 1f;

			_transform.Translate(MovX * Time.deltaTime * slow * fever, -MovY * Time.deltaTime * slow * fever, 0f);
			
			// Bouncing flips MovX past x ±6.5 and grows it by a quarter, so 2 becomes -2.5 and
			// then 3.125. Checking only the outward direction stops repeated flips while the
			// bullet is still past the edge.
			if (IsBounce)
			{
				if (MovX > 0)
				{
					if (_transform.position.x > 6.5f)
					{
						MovX = -MovX * 1.25f;
					}
				}
				else if (MovX < 0)
				{
					if (_transform.position.x < -6.5f)
					{
						MovX = -MovX * 1.25f;
					}
				}
			}

			if (_transform.position.y < -10.8f)
			{
				GameObject.Destroy(this.gameObject);
			}
		}
	}
	#endregion

}
