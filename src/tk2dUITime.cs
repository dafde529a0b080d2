/*
 * Keeps a frame delta for UI that ignores Time.timeScale, so UI animation runs at real speed while
 * the game is paused or slowed; call Init once, then Update each frame.
 */
using UnityEngine;
 
public static class tk2dUITime
{
	static double lastRealTime = 0.0;
	
	static float _deltaTime = 1/60.0f;	// simulate as if we're getting 60fps to start with
	public static float deltaTime { get { return _deltaTime; } }
	
	public static void Init()
	{
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;		
	}
	
	public static void Update() 
	{
		// Compensate for setting timescale to 0
		double deltaRealTime = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f)
		{
			// When paused, this uses real seconds since the last Update, capped at 1/15, so a 0.2
			// s stall gives about 0.067.
			_deltaTime = Mathf.Min(1.0f / 15.0f, (float)(deltaRealTime - lastRealTime));
		}
		else
		{
			// Undoes the scaling, so at timeScale 0.5 a scaled 0.008 becomes 0.016.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = deltaRealTime;
	}
}
