/*
 * Immutable touch record carrying the same five fields as Unity's Touch. It is built either by
 * copying a real Touch or from explicit values, such as a mouse pointer that uses the reserved
 * finger id below. Setters are private, so a value never changes after construction.
 */
using UnityEngine;
 
public struct tk2dUITouch
{
	/// <summary>
	/// Finger id reserved for touches that come from the mouse pointer.
	/// </summary>
	public const int MOUSE_POINTER_FINGER_ID = 9999;
	
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime)
	{
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}
 
	public tk2dUITouch(Touch touch)
	{
		phase = touch.phase;
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		deltaTime = touch.deltaTime;
	}
 
	public TouchPhase phase { get; private set; }
 
	public int fingerId { get; private set; }
 
	public Vector2 position { get; private set; }
 
	public Vector2 deltaPosition { get; private set; }
 
	public float deltaTime { get; private set; }
	
	/// <summary>
	/// Joins phase, finger id, position, delta and time with commas, in that order.
	/// </summary>
	public override string ToString() {
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime; 
	}
}
