/*
 * Spawns barricades and coins on a repeating timer during play. StartNewWave waits one second and
 * then calls MakeBarricade every 1.5 seconds. ChangeSpeed restarts that timer with a new interval,
 * and StopWave cancels it. Spawned barricades are tracked in Farm, and each one removes itself
 * through Vanish before it is destroyed.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class BarricadeFactory : MonoBehaviour{
	public GameObject BarricadeHangar;
	public List<GameObject> Farm;
	
	/// <summary>
	/// 出る間隔の調整用カウント
	/// </summary>
	private int count;
	
	
	/// <summary>
	/// メソッド名を宣言するクラス
	/// </summary>
	private struct Method{
		public const string StartWave = "StartWave";
		public const string MakeBarricade = "MakeBarricade";
	}

	public GameObject CoinHangar;
	
	
	
	
	
	void Awake(){
		Farm = new List<GameObject>();
	}
	
	void Start(){
		count = 0;
	}
	
	/// <summary>
	/// 障害物生成開始
	/// </summary>
	public void StartNewWave(){
		StartCoroutine(Method.StartWave);
	}
	
	/// <summary>
	/// コルーチンでゲームを開始する
	/// </summary>
	/// <returns>IEnumerator型を返す</returns>
	IEnumerator StartWave(){
		yield return new WaitForSeconds(1.0F);
		// InvokeRepeating finds the method by this string, so it must match MakeBarricade's name.
		InvokeRepeating(Method.MakeBarricade, 0F, 1.5F);
	}
	
	/// <summary>
	/// 障害物生成停止
	/// </summary>
	public void StopWave(){
		// 繰り返し呼ばれているメソッドを停止する
		CancelInvoke(Method.MakeBarricade);
	}
	
	/// <summary>
	/// フィーバー時のスピード変更
	/// </summary>
	/// <param name="speed">スピード</param>
	public void ChangeSpeed(float speed){
		// 繰り返し呼ばれているメソッドを停止する
		CancelInvoke(Method.MakeBarricade);
		// The argument is the repeat interval in seconds, so a smaller value spawns faster; the
		// first call happens immediately.
		InvokeRepeating(Method.MakeBarricade, 0F, speed);
	}
	
	/// <summary>
	/// バリケードを作成
	/// </summary>
	private void MakeBarricade(){
		if (GameStateScript.IsPlay()){
			int axis = -100;
			// count runs 0, 1, 2 and then resets (to -1, as the count++ below follows), so a barricade
			// is considered on every third call, which is every 4.5 seconds at the default interval.
			// On other calls axis stays -100.
			if (count == 2){
				count = -1;
				
				// 障害物を生成する対象
				// マイナスだとx軸でマイナス座標辺りに生成するという処理
				axis = Random.Range(-1, 2);
				
				// psitionに代入する値を作成
				// axisから否応なく-6～6の範囲に飛ばすようにする
				// その後必要量を足し引きする
				// 障害物は最大幅を3にしたので、ここで
				// 幅；3
				// 中心；0
				// からの幅；左右1.5
				// となるように値を飛ばす
				// そうでないと、ゲームが破綻する
				float x = axis * 6;
				float y = 11.4F;
				float z = 2F;
				// Axis 0 spawns no barricade but still sends the coin to one side.
				if (axis != 0){
					GameObject BarricadeObj = Common.LoadGameObject(BarricadeHangar, x, y, z, Quaternion.identity);
					BarricadeObj.transform.parent = Common.GameCanvas.Container.Barricade.transform;
					Farm.Add(BarricadeObj);
				}
			}
			
			int roll = UnityEngine.Random.Range(0, 100);
			// Range(0, 100) yields 0 to 99, so 69 of 100 calls spawn a coin.
			if (roll > 30) {
				CreateCoin(axis);
			}
			
			count++;
		}
	}
	
	private void CreateCoin(int axis){
		float x;
		float y = 11.4F;
		float z = 0F;
		int roll;
		// Coins avoid the barricade. Axis -1 (barricade at x -6) gives x 0, 2 or 4, and axis 1
		// gives -4, -2 or 0. Axis 0 gives 4 or -4, and no barricade gives -4 to 4 in steps of 2.
		switch (axis) {
		case -1:
			// −１なら０～２の範囲で出す
			roll = Random.Range (0, 3);
			x = roll * 2;
			break;
		case 0:
			roll = Random.Range(0, 100);
			x = roll > 50 ? 4F : -4F;
			break;
		case 1:
			// １なら－２～０なら０～２の範囲で出す
			roll = Random.Range(-2, 1);
			x = roll * 2;
			break;
		default:
			roll = UnityEngine.Random.Range(-2, 3);
			x = roll * 2;
			break;
		}
		
		GameObject Coin = Common.LoadGameObject(CoinHangar, x, y, z, Quaternion.identity);
		Coin.transform.parent = Common.GameCanvas.Container.Item.transform;
	}
	
	
	
	public void Vanish(GameObject aBarricade){
		if (Farm.Contains(aBarricade)){
			Farm.Remove(aBarricade);
		}
	}
}
