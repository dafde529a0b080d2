/*
 * Drives enemy waves and the combo, chain and fever scoring for a stage. StartNewWave resets the
 * wave counter and, after one second, calls MakeMonster every three seconds. Each call builds one
 * formation from the stage table row for the current wave. On a non-endless stage, the last row
 * stops the repetition and spawns three seconds after a warning. VanishEnemy counts close kills
 * into Combo, and from the fifth kill on into Chain, coins and the fever gauge. When the vanished
 * enemy is a boss on a non-last stage, it advances _stage, starts the stage change and begins a
 * new wave. Update resets combo and chain after three quiet seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterFactory : MonoBehaviour
{
	public CharacterTools Tools;
	public List<GameObject> ScoreBoard;
	private int _stage;
	private int _wave;
    /// <summary>
    /// Seconds since the last VanishEnemy call or chain reset; Update and VanishEnemy share it to
    /// decide whether kills chain.
    /// </summary>
    private float time;
    /// <summary>
    /// Size of the fever gauge: Scoring.Fever is clamped to 0..FeverMax, and Player.InvokeFever
    /// fires when Fever reaches this value.
    /// </summary>
    public int FeverMax = 30;

    struct Limit
    {
        /// <summary>
        /// Window in seconds both for chaining kills and for Update's reset.
        /// </summary>
        public const float Chain = 3.0f;
    }

    struct Method
    {
        /// <summary>
        /// Passed by name to InvokeRepeating and CancelInvoke, so it must match the MakeMonster
        /// method's name.
        /// </summary>
        public const string MakeMonster = "MakeMonster";
    }

	public int Stage
	{
		get
		{
			return _stage;
		}
		set
		{
			_stage = value;
		}
	}
	public MainCharacter Player;
	public GameObject Coin;
	public GameCanvasController GameCanvas;
	public FormationScript Formation;

	void Awake () 
	{
		// Needs scene objects named game_main_canvas and ply_0 carrying these components, or these
		// lines throw.
		GameCanvas = GameObject.Find ("game_main_canvas").GetComponent<GameCanvasController>();
		Player = GameObject.Find ("ply_0").GetComponent<MainCharacter>();
		_stage = Common.Cache.SelectedStage;
	}

	void Start () 
	{
	}

	void Update() 
	{
		time += Time.deltaTime;
		if ( time >= Limit.Chain )
		{
			// A result is reported only if the run reached chain status; Combo and Chain are reset
			// either way.
			if ( Scoring.Chain > 0 )
			{
				Common.GameCanvas.HeadUp.ChainResult(Scoring.Chain);
			}
			time = 0;
			Scoring.Combo = 0;
			Scoring.Chain = 0;
		}
	}

    //新しい行進をおっぱじめる
	public void StartNewWave () 
	{
		//バリケード生成
		if ( Common.GameCanvas.Barricade.isActiveAndEnabled )
		{
			Common.GameCanvas.Barricade.StartNewWave();
		}
		//最初の編隊はウェイブ0にする
		_wave = 0;

		//くるよ~くるよ~
		StartCoroutine( Common.DelayAction( 1.0f, delegate(){
			GameCanvas.Windows.Main.IsTimeCount = true;
			// The first MakeMonster call happens at once, then one every three seconds until the
			// last wave cancels it.
			InvokeRepeating( Method.MakeMonster, 0, 3 );
		} ) );
	}
	private void MakeMonster () 
	{
		// Calls made while not playing do nothing, but the repeating invoke keeps running, so
		// spawning resumes once State is back to play.
		if ( GameStateScript.IsPlay() )
		{
			if ( !Common.Cache.Tables.Stage.IsLast(_stage) )	//エンドレスでないのなら
			{
				// With 4 rows, waves 0 to 2 spawn normally; at wave 3 spawning is cancelled and
				// the boss row is scheduled. _wave is not incremented on this path.
				if ( _wave == Common.Cache.Tables.Stage.AreaAt(_stage).Count - 1 )	//&waveが最後のWaveのとき
				{
					//ボスを生成して、レベルクリアのフラグを立てる
					CancelInvoke( Method.MakeMonster );
					Common.GameCanvas.Barricade.StopWave();
					Common.GameCanvas.HeadUp.Warning();
					Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.King));

					StartCoroutine( Common.DelayAction( 3.0f, delegate() {
						CreateFarm( _stage, _wave );
					} ) );
				}
				else
				{
					//それ以外は、次のWaveへ
					CreateFarm( _stage, _wave );
					_wave ++;
				}
			}
			else	//エンドレスならば
			{
				CreateFarm( _stage, _wave );
				_wave ++;
				// Endless stages wrap: with 4 rows the waves run 0, 1, 2, 3, 0, and so on.
				if ( _wave == Common.Cache.Tables.Stage.AreaAt(_stage).Count )	//Waveが最後になったとき
				{
					_wave = 0;	//最初に戻る
				}
			}
		}
	}

    //モンスター消滅関数 //モンスターを倒した時
    public void VanishEnemy(GameObject aEnemy)
    {
        MonsterScript monsterScript = aEnemy.GetComponent< MonsterScript >();
		bool isBoss = monsterScript.IsBoss;
		int health = monsterScript.Status.Health;
		Vector3 position = aEnemy.transform.position;

		// A vanish within 3 seconds of the previous one continues the combo; otherwise Combo
		// resets.
		if ( time < Limit.Chain )
		{
			// Only enemies whose health is at or below zero count toward the combo.
			if ( health <= 0 )
			{
				Scoring.Combo ++;
				if ( Scoring.Combo >= 5 )
				{
					// ChainStart and the chain sound fire once, on exactly the fifth kill; each
					// kill from the fifth on adds one Chain and a coin.
					if ( Scoring.Combo == 5 )
					{
						Common.GameCanvas.HeadUp.ChainStart(position);
						Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Define.State.Sound.Chain));
					}
					Scoring.Chain ++;
					StartCoroutine (CreateCoin (position, Scoring.Chain));

					// The gauge fills only while fever is inactive; with FeverMax 30, each chained
					// kill adds 1/30 to the bar.
					if ( !GameStateScript.IsFever )
					{
						Scoring.Fever = Mathf.Clamp( Scoring.Fever + 1, 0, FeverMax);
						GameCanvas.Windows.Main.SetFeverBar((float)Scoring.Fever / (float)FeverMax);
						GameCanvas.Windows.Main.FeverIconPush();

						if ( Scoring.Fever == FeverMax )
						{
							Player.InvokeFever();
						}
					}
				}
			}
		}
		else
		{
			Scoring.Combo = 0;
		}
		// Every vanish resets time, kill or not, so the window always counts from the latest
		// event.
		time = 0;

		//ボス敵で次が最後ではないのなら、次のMode
		if ( isBoss && !Common.Cache.Tables.Stage.IsLast(_stage) )
		{
			_stage++;
			// StageChange runs as a separate coroutine: the new wave is scheduled at once, while
			// the background swap waits two seconds.
			StartCoroutine( Common.GameCanvas.State.StageChange( _stage ) );
			StartNewWave();
		}
    }

    //コイン生成
    IEnumerator CreateCoin(Vector3 position, int chain)
    {
		// A random delay of up to one second staggers coins from quick successive kills.
		float delay = Random.Range (0.0f, 1.0f);
		yield return new WaitForSeconds(delay);
		GameObject g = Common.LoadGameObject (Coin, position, Quaternion.identity);
		g.transform.parent = Common.GameCanvas.Container.Item.transform;
		Coin c = g.GetComponent<Coin> ();
		// Coin value scales with the chain: the third chained kill makes a coin worth 30.
		c.Score = chain * 10;
		c.SideSpeed = Random.Range (-0.5f, 0.5f);
    }


	public void AllEnemyEnabled(bool aEnabled)
	{
		Formation.AllEnemyEnabled(aEnabled);
	}

	public void CreateScoreBoard(Vector3 v, int score, int index, float delay)
	{
		StartCoroutine(

			Common.DelayAction( delay, delegate() {

				// Offsets the score board from the given position: v=(1.3, 5) gives
				// x=(1.3+0.7)*0.9=1.8 and y=4.0, with z fixed at -4.
				float x = (v.x + 0.7f) * 0.9f;
				float y = v.y * 0.8f;
				float z = -4.0f;
			
				GameObject clone = Common.LoadGameObject(ScoreBoard[index], x, y, z, Quaternion.identity);
				clone.transform.parent = Common.GameCanvas.Container.Score.transform;
				ScoreBoard scoreBoard = clone.GetComponent<ScoreBoard>();
				scoreBoard.Score = score;

				})
			);
	}
	

	//編隊生成
	private void CreateFarm( int aStage, int aWave )
	{
		//編成フォーメーションデータを持っている構造体
		FormationScript.FormationKind farm = new FormationScript.FormationKind();
		// Every monster in this formation and Formation.AddFarm receive this farm, and all share
		// the one Position list created here.
		farm.Position = new List<GameObject>();

		//乱数で、どのフォーメーションを組むか決定する
		int formation = Random.Range( 0, 3 );

		//作成されるモンスターの位置を参照して持ってくる
		EntityStage.Param model = Common.Cache.Tables.Stage.AreaAt(_stage)[aWave];

		// Five slots per row; a negative type leaves its slot empty, and slot i targets position i
		// of the chosen formation model.
		int[] enemyTypes = new int[]{ model.Enemy1, model.Enemy2, model.Enemy3, model.Enemy4, model.Enemy5 };

		int count = 0;
		for ( int i = 0; i < enemyTypes.Length; ++ i )
		{
			if ( enemyTypes[i] >= 0 )
			{
				GameObject clone = CreateEnemy( enemyTypes[i] );

				//インスタンス化したオブジェクトに編隊の情報を送る
				MonsterScript monsterScript = clone.GetComponent<MonsterScript>();
				int type = monsterScript.Status.Type;
				monsterScript.Unit.Formation = Formation;
				monsterScript.Unit.Farm = farm;
	            // Stats come from the enemy table row for the spawned monster's own Status.Type.
	            monsterScript.Status.HealthMax = Common.Cache.Tables.Enemy[ type ].Health;
				monsterScript.Status.Score = Common.Cache.Tables.Enemy[ type ].Score;
				monsterScript.Control.MaxSpeed = Common.Cache.Tables.Enemy[ type ].Speed;
				monsterScript.Status.Attack = Common.Cache.Tables.Enemy[ type ].Attack;
				monsterScript.Shoot.Interval = Common.Cache.Tables.Enemy[ type ].Ratio;
				monsterScript.Shoot.Probability = Common.Cache.Tables.Enemy[ type ].Probability;
				monsterScript.Control.Direction = Vector2.up * -1;
				monsterScript.Control.Target = Formation.Model[formation].Position[i];
				monsterScript.Control.State = MonsterScript.StateKind.WarmUp;

				//構造体のリストに追加する
				farm.Position.Add(clone);
				count++;
			}
		}

		// A row with no non-negative type adds no farm.
		if ( count > 0 )
		{
			//編隊構造体を、FormationConductorの要である編隊一覧に、編隊の情報を追加する
			Formation.AddFarm( farm );
		}
	}

	//敵_1、敵_2を作成する関数
	private GameObject CreateEnemy(int type)
	{
		// mag is -2..2, so x is one of -1.92, -0.96, 0, 0.96 or 1.92; every enemy spawns at y
		// 14.4.
		int mag = Random.Range( -2, 3 );
		float x = mag * 1.92f / 2;
		float y = 14.4f;
		float z = 0.0f;

		GameObject clone = Common.LoadGameObject( Tools.Enemy[type].gameObject, x, y, z, Quaternion.identity );
		// Passing false keeps x, y and z as local coordinates under the Enemy container.
		clone.transform.SetParent( Common.GameCanvas.Container.Enemy.transform, false );
		return clone;
	}
}
