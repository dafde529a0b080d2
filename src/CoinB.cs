/*
 * A coin variant that credits its Score through Scoring.SetCoin rather than the monster score; its
 * movement is inherited unchanged.
 */
using UnityEngine;

public class CoinB : Coin {

	// 獲得
	public override void Contact (Vector3 v) {
		if (this.GetEffect != null) {
			GameObject effect = Common.LoadGameObject(this.GetEffect, v.x, v.y, v.z, Quaternion.identity);
			effect.transform.parent = Common.GameCanvas.Container.Effect.transform;
		}
		Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.Coin));
		Scoring.SetCoin(Score);
		Destroy(this.gameObject);
	}
}
