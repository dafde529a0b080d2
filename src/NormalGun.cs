/*
 * Basic bullet that moves up while unpaused and is removed above y 9.9. On hitting a monster or
 * breakable, it deals Damage and then starts the shared delayed destruction.
 */
using UnityEngine;


public class NormalGun : FriendlyFire{
	protected override void Update(){
		// ポーズ中でない限り処理を継続する
		if (GameStateScript.State != GameStateScript.StateKind.Pause){
			_transform.Translate(0F, (1.5F / Speed) * Time.deltaTime, 0F);
			
			if (_transform.position.y > 9.9F){
				Destroy(gameObject);
			}
		}
	}
	
	protected override void OnTriggerEnter2D(Collider2D other){
		switch(other.tag){
			case "monster":
			case "breakable":
				MonsterBase monster = other.GetComponent<MonsterBase>();
				monster.HitAmmo(Damage);
				DestroyStart();
				break;
		}
	}
}
