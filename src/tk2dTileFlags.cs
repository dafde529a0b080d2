using UnityEngine;

#if TK2D_ASYNC_LOAD
#endif

/// <summary>Flags for individual tiles</summary>
/// <remarks>
/// If tiles are not flipped, they are rotated by 90 degrees counter-clockwise
/// This is a bit quirky, but the same as Tiled
/// If tiles are flipped, they are rotated 90 degrees clockwise, and mirrored on
/// the X axis.
/// None      : 11    FlipY    : 00
/// FlipX     : 01    --FlipY  : 10
/// </remarks>
[System.Flags]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26,
}
