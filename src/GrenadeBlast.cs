/*
 * Stationary blast applying HitAmmo with its grenade-assigned Damage to each monster or breakable
 * entering it.
 */
using UnityEngine;


public class GrenadeBlast : FriendlyFire{
	protected override void Update(){
	}
	
	protected override void OnTriggerEnter2D(Collider2D other){
		switch(other.tag){
			case "monster":
			case "breakable":
				MonsterBase monster = other.GetComponent<MonsterBase>();
				monster.HitAmmo(Damage);
				break;
		}
	}
}
