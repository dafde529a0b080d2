/*
 * A collectable score pickup that moves each frame until it is collected or drops off the bottom.
 * It either drifts straight down or flies along a thrown arc. When collected, it spawns an effect,
 * plays the coin sound and passes Score to Scoring.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public tk2dTextMesh Label;

	public bool IsFall = false;
	public int Score = 0;

	public float SideSpeed = 0.0f;
	public float AccelerationY = 0.0f;
	public float Gravity = 0.0f;

	public GameObject GetEffect = null;

	protected	Transform	_transform;

	// Use this for initialization
	void Start () {
		Label.text = Score + "";
		_transform = this.gameObject.transform;
	}

	// Update is called once per frame
	void Update () {
		// This runs before the play-state check, so a coin below the screen is removed even while
		// the game is paused.
		if (_transform.position.y < -13.8f) {
			Destroy(this.gameObject);
			return;
		}
		if (GameStateScript.IsPlay() == false){
			return;
		}

		if (IsFall) {
			float fallsidepos = SideSpeed * Time.deltaTime;
			float fallpos = AccelerationY * Time.deltaTime;
			this.transform.Translate(fallsidepos, fallpos, 0);
			AccelerationY -= Gravity;
		}
		else {
			// 下に流れる
			float speedy = GameStateScript.IsFever ? 2.0f : 1.0f;
			// Speed is inversely proportional to AccelerationY: a value of 3 sinks the coin 0.5
			// units a second, or 1.0 during fever.
			_transform.Translate(0f, (-1.5f/AccelerationY) * Time.deltaTime * speedy, 0f);
		}
	}

	// 獲得
	public virtual void Contact (Vector3 v) {
		if (this.GetEffect != null) {
			GameObject effect = Common.LoadGameObject(this.GetEffect, v.x, v.y, v.z, Quaternion.identity);
			effect.transform.parent = Common.GameCanvas.Container.Effect.transform;
		}
		Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.Coin));
		Scoring.SetMonsterScore(Score);
		Destroy(this.gameObject);
	}
}
