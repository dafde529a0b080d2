/*
 * Barricade that scrolls down at 1.5 / Speed per second, three times faster during fever, and only
 * during play. Below y -13.8 it unregisters from the factory's Farm and destroys itself, even
 * while paused.
 */
using UnityEngine;


public class BarricadeScript : MonoBehaviour{
	/// <summary>
	/// スピード
	/// </summary>
	public float Speed;

	/// <summary>
	/// アタッチされているオブジェクトのゲームオブジェクトの情報
	/// </summary>
	protected Transform _transform;
	
	
	
	
	void Start(){
		_transform = gameObject.transform;
	}
	
	void Update(){
		// 画面外に出たら
		if (_transform.position.y < -13.8F){
			Common.GameCanvas.Barricade.Vanish(gameObject);
			Destroy(gameObject);
		} else{
			// ポーズ中でない限り処理を継続する
			if (GameStateScript.IsPlay()){
				float feverFactor = (GameStateScript.IsFever == true) ? 3F : 1F;
				_transform.Translate(0F, (-1.5F / Speed) * Time.deltaTime * feverFactor, 0F);
			}
		}
	}
}
