/*
 * Bomb that flies upward while unpaused. On touching a monster or breakable, it spawns its Blast
 * under the ammo container and starts its own destruction. The bomb itself deals no direct damage.
 */
using UnityEngine;


public class Bomb : FriendlyFire{
	public GameObject Blast;
	
	protected override void Update(){
		// ポーズ中でない限り処理を継続する
		if (GameStateScript.State != GameStateScript.StateKind.Pause){
			_transform.Translate(0F, (1.5F / Speed) * Time.deltaTime, 0F);
			
			if (_transform.position.y > 11.4F){
				Destroy(gameObject);
			}
		}
	}
	
	protected override void OnTriggerEnter2D(Collider2D other){
		switch (other.tag){
			case "monster":
			case "breakable":
				CreateBlast(_transform.position);
				DestroyStart();
				break;
		}
	}

	protected virtual void CreateBlast(Vector3 position){
		GameObject blast = Common.LoadGameObject(Blast, position, Quaternion.identity);
		blast.transform.parent = Common.GameCanvas.Container.Ammo.transform;
	}
}
