/*
 * Shotgun pellet with a randomly spinning Core. The pellet spawned with Order 0 clones itself into
 * two side pellets. All three fly along their own tilted up axis and are removed above y 3.9.
 */
using UnityEngine;


public class ShotGun : FriendlyFire{
	public GameObject Core;
	public int Order;
	
	/// <summary>
	/// 回転スピード
	/// </summary>
	private float rotateSpeed;
	
	protected virtual void Start(){
		rotateSpeed = Random.Range(-60F, 60F);
		
		if (Order == 0){
			float x = _transform.position.x;
			float y = _transform.position.y;
			float z = 0F;
			Quaternion q = Quaternion.identity;
			
			System.Action<int> create = (int value) =>{
				GameObject shellCase = Common.LoadGameObject(gameObject, x + (0.1F * value), y, z, q);
				ShotGun proj = shellCase.GetComponent<ShotGun>();
				proj.transform.parent = Common.GameCanvas.Container.Ammo.transform;
				proj.transform.localEulerAngles = new Vector3(0F, 0F, Random.Range(15F, 45F) * value);
				// Marks the clone as a side pellet so its own Start does not spawn more.
				proj.Order = 1;
			};
			
			_transform.localEulerAngles = new Vector3(0F, 0F, Random.Range(-5F, 5F));
			create(1);
			create(-1);
		}
	}
	
	protected override void Update(){
		// ポーズ中でない限り処理を継続する
		if (GameStateScript.State != GameStateScript.StateKind.Pause){
			Core.transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
			// Translate works in local space, so the tilt set in Start decides each pellet's
			// direction.
			_transform.Translate(0F, (1.5F / Speed) * Time.deltaTime, 0F);
			
			if (_transform.position.y > 11.4F - 7.5F){
				Destroy(gameObject);
			}
		}
	}
	
	protected override void OnTriggerEnter2D(Collider2D other){
		switch(other.tag){
			case "monster":
			case "breakable":
				// Only the collider is disabled, so the pellet keeps flying but cannot hit again.
				// A surviving non-boss monster is knocked 1.5 upward.
				GetComponent<BoxCollider2D>().enabled = false;
				MonsterScript monster = other.GetComponent<MonsterScript>();
				monster.HitAmmo(Damage);
				if (monster.IsBoss == false && monster.Status.Health > 0){
					Transform monsterTransform = monster.gameObject.transform;
					monsterTransform.position = new Vector3(monsterTransform.position.x, monsterTransform.position.y + 1.5F, 0);
				}
				break;
		}
	}
}
