/*
 * Grenade that flies upward and is not destroyed on impact. Each monster or breakable it touches
 * takes full Damage and gets a GrenadeBlast spawned 0.8 above the grenade.
 */
using UnityEngine;


public class Grenade : FriendlyFire{
	public GameObject Blast;
	
	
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
				monster.HitAmmo(Damage);
				
				// 発生位置取得
				Vector3 position = _transform.position;
				GameObject blastObj = Common.LoadGameObject(Blast, position.x, position.y + 0.8F, position.z, Quaternion.identity);
				blastObj.transform.parent = Common.GameCanvas.Container.Ammo.transform;
				
				FriendlyFire ff = blastObj.GetComponent<FriendlyFire>();
				ff.fireType = WeaponKind.GrenadeBlast;
				ff.Speed = Speed * 0.1F;
				
				// The blast gets a tenth of the damage, truncated: Damage 25 gives 2, and any
				// Damage below 10 gives 0.
				ff.Damage = (int)(Damage * 0.1F);
				Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.WeaponGrenadeBlast));
				break;
		}
	}
}
