/*
 * Debug component that puts the shared game state into GamePlay on start and draws IMGUI buttons
 * to spawn enemies. One button toggles the state between GamePlay and GameOver. The numbered
 * buttons build an enemy group (a farm) by instantiating prefabs from Enemy above the play area.
 * Each MonsterScript in the group gets Formation, the farm, a downward direction, a target slot
 * from Formation.Model and the WarmUp state. Each group is passed to Formation.AddFarm only after
 * all its members are added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EnemyDebug : MonoBehaviour {
	//--------------------------------
	// DEBUG variable
	//--------------------------------
	public FormationScript Formation;
	public List<GameObject> Enemy;

	//--------------------------------
	// Unity basic functions
	//--------------------------------
	void Start() {
		// Sets the state as soon as this component starts, without waiting for any other game
		// flow.
		GameStateScript.State = GameStateScript.StateKind.GamePlay;
	}

	void Update() {
	}

	void OnGUI() {
		// The button only ever switches between GamePlay and GameOver, and its label is rebuilt
		// from IsPlay() on every OnGUI pass.
		if(GUI.Button (new Rect(16, 120, 160, 40), "GameStart = " + GameStateScript.IsPlay().ToString())) {
			if(GameStateScript.IsPlay()) {
				GameStateScript.State = GameStateScript.StateKind.GameOver;
			} else {
				GameStateScript.State = GameStateScript.StateKind.GamePlay;
			}
		}
		// Buttons 1 to 7 spawn a group using Enemy indices 0 to 6, and buttons 8 to 10 spawn a
		// boss using indices 7 to 9, so Enemy needs at least ten prefabs.
		if(GUI.Button (new Rect(16, 160, 100, 40), "1")) {
			CreateFarm(0);
		}

		if(GUI.Button (new Rect(16, 200, 100, 40), "2")) {
			CreateFarm(1);
		}

		if(GUI.Button (new Rect(16, 240, 100, 40), "3")) {
			CreateFarm(2);
		}

		if(GUI.Button (new Rect(16, 280, 100, 40), "4")) {
			CreateFarm(3);
		}

		if(GUI.Button (new Rect(16, 320, 100, 40), "5")) {
			CreateFarm(4);
		}

		if(GUI.Button (new Rect(16, 360, 100, 40), "6")) {
			CreateFarm(5);
		}

		if(GUI.Button (new Rect(16, 400, 100, 40), "7")) {
			CreateFarm(6);
		}

		if(GUI.Button (new Rect(16, 440, 100, 40), "8")) {
			CreateBoss(7);
		}

		if(GUI.Button (new Rect(16, 480, 100, 40), "9")) {
			CreateBoss(8);
		}

		if(GUI.Button (new Rect(16, 520, 100, 40), "10")) {
			CreateBoss(9);
		}
	}

	//--------------------------------
	// Enemy control functions
	//--------------------------------
	IEnumerator StartShooting() {
		yield return new WaitForSeconds(0.2f);
	}

	void ShootAnimation() {
	}

	//--------------------------------
	// Create functions
	//--------------------------------
	void CreateBoss(int type) {
		FormationScript.FormationKind farm = new FormationScript.FormationKind();
		farm.Position = new List<GameObject>();

		// ボス敵
		int p = 3;
		GameObject monster = CreateEnemy(type);
		MonsterScript ms = monster.GetComponent<MonsterScript>();
		ms.Unit.Formation = Formation;
		ms.Unit.Farm = farm;
		ms.Control.Direction = Vector2.up * -1;
		ms.Control.Target = Formation.Model[p].Position[0];
		ms.Control.State = MonsterScript.StateKind.WarmUp;
		farm.Position.Add(monster);
		Formation.AddFarm(farm);
	}

	void CreateFarm(int type) {
		FormationScript.FormationKind farm = new FormationScript.FormationKind();
		farm.Position = new List<GameObject>();
		// The int overload of Random.Range excludes its upper bound, so p is 0, 1 or 2. One enemy
		// is made for each slot in that column, and all of them share this farm.
		int p = UnityEngine.Random.Range(0,3); // 列（0ｰ2）
		for(int i = 0; i < Formation.Model[p].Position.Count; i++) {
			GameObject monster = CreateEnemy(type);
			MonsterScript ms = monster.GetComponent<MonsterScript>();
			ms.Unit.Formation = Formation;
			ms.Unit.Farm = farm;
			// (0, -1), pointing straight down the screen.
			ms.Control.Direction = Vector2.up * -1;
			ms.Control.Target = Formation.Model[p].Position[i];
			ms.Control.State = MonsterScript.StateKind.WarmUp;
			farm.Position.Add(monster);
		}
		Formation.AddFarm(farm);
	}

	GameObject CreateEnemy(int type) {
		// x is -2 to 2, so wx is one of -1.92, -0.96, 0, 0.96 or 1.92, and every enemy starts at
		// height 11.4.
		int x = UnityEngine.Random.Range(-2,3);
		float wx = x * 1.92f / 2.0f;
		float wy = 11.4f;
		float wz = 0f;
		GameObject monster = Common.LoadGameObject(Enemy[type], wx, wy, wz, Quaternion.identity);
		return monster;
	}
}
