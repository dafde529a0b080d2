/*
 * Static counters for one run, shared by every script, with helpers for score and coins. The
 * helpers add to the score or coin total, clamp it to the Define.Max limits and show the new value
 * in the main window's text. RestartState returns every counter to its starting value, with Level
 * at 1.
 */
using UnityEngine;

public class Scoring{

	//グローバル変数に集約
	//ステージ＝ミッション＝レベル＝面 全部同じ意味　データテーブルの名称もレベルだから面でいくぞ☆
	public static int Level = 1;
	public static int Score;
	public static int Coin;
	public static int Distance;
	public static int getHeart;
    
	//短時間に倒すと大量得点
	public static int Combo;
	public static int Chain;
	public static float Timer;
    
	//フィーバー
	public static int Fever;
	
	//リセット用
	public static void RestartState()
	{
		Score = 0;
		Coin = 0;
		Distance = 0;
		getHeart = 0;
		Level = 1;
		Combo = 0;
		Chain = 0;
		Timer = 0;
		Fever = 0;
	}

	public static void SetMonsterScoreWithLength(int monsterScore,float position_y)
	{
		float monsterLength = monsterScore * GetMonsterLength (position_y);
		// The int cast drops the fraction: score 100 at multiplier 0.85 adds 85.
		Score = Mathf.Clamp (Score + (int)monsterLength, 0, Define.Max.Score);
		Common.GameCanvas.Windows.Main.Score.text = Score.ToString ();	
	}
	public static void SetMonsterScore(int monsterScore)
	{
		Score = Mathf.Clamp (Score + monsterScore, 0, Define.Max.Score);
        Common.GameCanvas.Windows.Main.Score.text = Score.ToString ();
	}
	public static void SetCoin(int value)
	{
		Coin = Mathf.Clamp (Coin + value, 0, Define.Max.Coin);
        Common.GameCanvas.Windows.Main.Coin.text = Coin.ToString ();
	}
	/// <summary>
	/// Splits the y axis into 1.5-unit bands starting at -9.3: y=0 gives floor(9.3/1.5)=6, a
	/// multiplier of 0.85. Higher bands pay more, up to 1.3 in band 12. Any y below -9.3, or at
	/// 10.2 and above, falls to the default 1.3.
	/// </summary>
	public static float GetMonsterLength(float position_y)
	{
		float start = -9.3f;
		float areaLength = 1.5f;
		float monsterLength = 0;
		int monsterPosition = (int)Mathf.Floor((position_y - start) / areaLength);
		switch (monsterPosition){
			case 12:
				monsterLength = 1.3f;
				break;
			case 11:
				monsterLength = 1.2f;
				break;
			case 10:
				monsterLength = 1.1f;
				break;
			case 9:
				monsterLength = 1.0f;
				break;
			case 8:
                monsterLength = 0.95f;
				break;
			case 7:
                monsterLength = 0.9f;
				break;
			case 6:
                monsterLength = 0.85f;
				break;
			case 5:
                monsterLength = 0.8f;
				break;
			case 4:
                monsterLength = 0.75f;
				break;
			case 3:
                monsterLength = 0.7f;
				break;
			case 2:
				monsterLength = 0.6f;
				break;
			case 1:
				monsterLength = 0.5f;
				break;
			case 0:
				monsterLength = 0.3f;
				break;
			default:
				monsterLength = 1.3f;
                break;
		}
		return monsterLength;
	}
}
