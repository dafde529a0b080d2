/*
 * Laser shot moving upward at 1.5 / Speed per second and removed above y 11.4. It is never
 * destroyed on a hit, so it passes through targets and deals double Damage to each one it touches.
 */
using UnityEngine;


public class Laser : FriendlyFire{
	/// <summary>
	/// レーザー拡張の隙間
	/// </summary>
	public int laserTail;
	
	
	
	protected override void Update(){
		// ポーズ中でない限り処理を継続する
		if (GameStateScript.State != GameStateScript.StateKind.Pause){
			_transform.Translate(0F, (1.5F / Speed) * Time.deltaTime, 0F);
		
			if (_transform.position.y > 11.4F){
				// ゲーム内から削除
				Destroy(gameObject);
			}
		}
	}
	
	protected override void OnTriggerEnter2D(Collider2D other){
		switch (other.tag){
			case "monster":
			case "breakable":
				MonsterBase monster = other.GetComponent<MonsterBase>();
				monster.HitAmmo(Damage * 2);
				break;
		}
	}
}
