/*
 * A falling item pickup. Unless the game is paused, it moves down five units a second, or half
 * that in slow mode, and destroys itself once below -9.8. When collected, it spawns an effect
 * under the effect container, plays a sound chosen by its item type and destroys itself.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour
{
	public GameObject	getEffect;
	public int 			itemType;

	private float moveSpeed = -5f;

	protected virtual void Update ()
	{
		// Only Pause stops movement, so the item keeps falling in every other game state.
		if (GameStateScript.State == GameStateScript.StateKind.Pause) {
			return;
		}
		// スローモードだったら速度半分
		float speed = GameStateScript.IsSlow() ? 0.5f : 1f;
		transform.Translate (0, moveSpeed * Time.deltaTime * speed, 0);
		// 一定下に下がったら削除
		if (transform.position.y < -9.8f) {
			Destroy (this.gameObject);
		}
	}

	public virtual bool IsWeapon ()
	{
		// itemType is cast to Define.State.Item: the five weapon kinds return true and any other
		// value returns false.
		switch ((Define.State.Item)itemType) {
		case Define.State.Item.MachineGun:
		case Define.State.Item.ShotGun:
		case Define.State.Item.Laser:
		case Define.State.Item.Grenade:
		case Define.State.Item.Bomb:
			return true;

		default:
			return false;
		}
	}
	// 獲得した
	public virtual void Contact (Vector3 v)
	{
		if (this.getEffect != null) {
			GameObject prefab = Common.LoadGameObject (this.getEffect, v.x, v.y, v.z, Quaternion.identity);
			prefab.transform.parent = Common.GameCanvas.Container.Effect.transform;
		}
		// サウンド鳴らす
		switch ((Define.State.Item)this.itemType) {
		case Define.State.Item.Heart:
			Common.Sound.playSE (Common.Sound.GetSoundFileName ((int)Define.State.Sound.HeartGet));
			break;
		case Define.State.Item.Slow:
			Common.Sound.playSE (Common.Sound.GetSoundFileName ((int)Define.State.Sound.Slow2));
			break;
		// WallRecovery goes through the looping call, so its sound starts on repeat instead of
		// playing once.
		case Define.State.Item.WallRecovery:
			Common.Sound.playSELoop (Common.Sound.GetSoundFileName ((int)Define.State.Sound.WallRecovery));
			break;
		default:
			Common.Sound.playSE (Common.Sound.GetSoundFileName ((int)Define.State.Sound.ItemGet));
			break;
		}
		Destroy (this.gameObject);
	}
}
