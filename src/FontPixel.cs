/*
 * Keeps the names in the scroll lists sharp: a TextMesh draws its glyphs at fontSize pixels, so a
 * small fontSize shown large on screen looks blurred. GetScrollFontRatio raises the fontSize to the
 * pixels the text really covers on the main camera and returns the factor the caller multiplies
 * the text's localScale by, so the text keeps its size on screen.
 */
using UnityEngine;

public class FontPixel
{
	// TextMesh は characterSize 1 で fontSize 1 あたり 0.1 ユニットの高さ
	private const float UnitPerFontSize = 0.1f;

	public static float GetScrollFontRatio( TextMesh textMesh )
	{
		Camera camera = Camera.main;
		if ( textMesh == null || camera == null || !camera.orthographic || camera.orthographicSize <= 0f )
		{
			return 1.0f;
		}

		int baseSize = textMesh.fontSize;
		if ( baseSize <= 0 )
		{
			return 1.0f;
		}

		// 画面の1ユニットあたりのピクセル数
		float pixelPerUnit = Screen.height / ( 2.0f * camera.orthographicSize );
		float height = baseSize * UnitPerFontSize * textMesh.characterSize * Mathf.Abs( textMesh.transform.lossyScale.y );
		int fitSize = Mathf.Max( baseSize, Mathf.RoundToInt( height * pixelPerUnit ) );

		textMesh.fontSize = fitSize;
		return (float)baseSize / (float)fitSize;
	}
}
