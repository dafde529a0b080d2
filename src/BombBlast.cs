/*
 * Stationary blast that calls HitBombBlast with its Damage on every monster or breakable entering
 * it.
 */
using UnityEngine;


public class BombBlast : FriendlyFire{
	protected override void Update(){
	}
	
	protected override void OnTriggerEnter2D(Collider2D other){
		switch (other.tag){
			case "monster":
			case "breakable":
				MonsterBase monster = other.GetComponent<MonsterBase>();
				monster.HitBombBlast(Damage);
				break;
		}
	}
}
