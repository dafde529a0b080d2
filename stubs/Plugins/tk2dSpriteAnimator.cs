// Stand-in for 2D Toolkit's tk2dSpriteAnimator: advances the current clip's play time each LateUpdate (no frames are drawn).
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>Seconds the current clip has played.</summary>
	public float clipTime;

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	public void UpdateAnimation(float deltaTime)
	{
		clipTime += deltaTime;
	}
}
