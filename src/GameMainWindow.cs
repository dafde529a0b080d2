/*
 * Runs the in-play HUD and the player's health. Start resets scoring, applies the held health and
 * fever items, and launches GameStart, which after one second sets GamePlay, starts the first wave
 * and ticks distance. Update takes one health each time Scoring.Timer reaches TimeLimit.
 * RemoveHealth warns below 25% and calls GameOver at zero, which hands off to
 * GameCanvasController.GameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameMainWindow : WindowBase
{
    public Button PauseButton;
    public Text Score;
    public Text Coin;
    public Text Distance;
    public GameObject HealthBar;
    public Animator HealthAnimator;
    public GameObject FeverBar;
    public FeverIconScript FeverIcon;
    public Animator FeverAnimator;

    /// <summary>
    /// Animator trigger name that both HealthAnimator and FeverAnimator must define.
    /// </summary>
    struct Mecanim
    {
        public const string Push = "Push";
    }
    /// <summary>
    /// InvokeRepeating finds methods by string, so this must match the DistanceCount method name.
    /// </summary>
    protected struct Method
    {
        public const string DistanceCount = "DistanceCount";
    }

    /// <summary>
    /// Set false in Start and GameOver; the continue window sets it true.
    /// </summary>
    public bool IsTimeCount;
    public float TimeLimit;
    public int HealthMax;
    public int Health;

    protected override void Awake()
	{
        base.Awake();
        Common.Cache.Players.Load();

       GameObject controlMng = GameObject.Find("tk2dUIManager");
        if(controlMng) Destroy( controlMng );

	}
    private void Start()
    {

        Controller.SetWhitePosition(0, 0, -60);
        
        Common.Sound.LoadFileSound(SoundManager.SceneKind.Game);

        GameStateScript.State = GameStateScript.StateKind.None;
        GameStateScript.IsFever = false;
        IsTimeCount = false;

        Scoring.RestartState();
        Scoring.Level = 1;
        Score.text = Scoring.Score.ToString();
        Coin.text = Scoring.Coin.ToString();

        SetFeverBar(0);

        HealthMax = Common.Cache.Players.Health;
        // Item05 adds 10% of max health, truncated, so 95 becomes 95 + 9 = 104; one item is used
        // per game.
        if (Common.Cache.Players.Holder.Item05 > 0)
        {
            float up = HealthMax * 0.1f;
            HealthMax += (int)up;
            Common.Cache.Players.Holder.Item05--;
        }
        Health = HealthMax;

        // One Item06 lowers the monster factory's FeverMax by 10 and triggers the player's fever
        // through Common.DelayAction with 4.
        if (Common.Cache.Players.Holder.Item06 > 0)
        {
            Common.Cache.Players.Holder.Item06--;
            Common.GameCanvas.Monster.FeverMax -= 10;
            StartCoroutine(Common.DelayAction(4, () => Common.GameCanvas.Monster.Player.InvokeFever()));
        }

        // Saved after both items are decremented, so used items stay consumed.
        Common.Cache.Players.Save();

        StartCoroutine(GameStart());

        Controller.WhiteIn(() => {
            AddListener();
        });
    }
    private void Update()
    {
        if (IsTimeCount)
        {
            // The timer is clamped to exactly TimeLimit, and the next frame resets it and costs 1
            // health; with TimeLimit 5, a point is lost about every 5 seconds plus a frame.
            if (Scoring.Timer < TimeLimit)
            {
                Scoring.Timer += Time.deltaTime;
                if (Scoring.Timer > TimeLimit)
                {
                    Scoring.Timer = TimeLimit;
                }
            }
            else
            {
                Scoring.Timer = 0;
                RemoveHealth(1);
            }
        }
    }

    private void AddListener()
    {
        PauseButton.onClick.AddListener(() => {
            Pause();
        });
    }

    public void Pause()
    {
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Sound.SEKind.SEpause1));
        if (Controller as GameCanvasController)
        {
            GameCanvasController controller = Controller as GameCanvasController;
            controller.Pause(true);
            controller.ShowPose();
        }
    }

    private IEnumerator GameStart()
    {
        Common.Sound.playBGM(Common.Sound.GetBgmFileName((int)Sound.BGMKind.BGMGame1));
        yield return new WaitForSeconds(1.0f);
        GameStateScript.State = GameStateScript.StateKind.GamePlay;
        Common.GameCanvas.Monster.StartNewWave();
        InvokeRepeating(Method.DistanceCount, 0, 0.1f);
    }

    private void DistanceCount()
    {
        if (GameStateScript.IsPlay())
        {
            // Adds one unit per tick, every 0.1 seconds by default, clamped to
            // Define.Max.Distance, and adds nothing outside play.
            Scoring.Distance = Mathf.Clamp(Scoring.Distance + 1, 0, Define.Max.Distance);
            Distance.text = Scoring.Distance.ToString();
        }
    }

    public void RecoveryHealth(int value)
    {
        // Adds, then clamps to 0..HealthMax; with HealthMax 100, Health 20 plus 10 gives ratio
        // 0.3, which closes an open danger warning.
        Health = Mathf.Clamp(Health += value, 0, HealthMax);
        float ratio = ((float)Health / HealthMax);
        if (ratio >= 0.25f && Common.GameCanvas.HeadUp.Items.Danger != null)
        {
            Common.GameCanvas.HeadUp.CloseDanger();
        }
        UpdateHealthBar();
    }

    public void RemoveHealth(int value, bool isBoss=false)
    {
        // Does nothing unless GameStateScript.IsPlay() is true.
        if (GameStateScript.IsPlay())
        {
            Health = Mathf.Clamp(Health -= value, 0, HealthMax);
            float ratio = ((float)Health / HealthMax);
            // With HealthMax 100, Health 30 minus 10 leaves ratio 0.2, which opens the warning
            // once; reaching 0 records the boss flag and ends the game.
            if (ratio < 0.25f)
            {
                if (Health <= 0)
                {
                    Common.GameCanvas.HeadUp.CloseDanger();
                    IsTimeCount = false;
                    Common.GameCanvas.KilledByBoss = isBoss;
                    GameOver();
                }
                else if (Common.GameCanvas.HeadUp.Items.Danger == null)
                {
                    Common.GameCanvas.HeadUp.ShowDanger();
                }
            }
            UpdateHealthBar();
        }
    }

    public void UpdateHealthBar()
    {
        if (HealthBar != null)
        {
            Vector3 scale = Vector3.one;
            // Bar width is Health over HealthMax, so 50 of 100 gives half width.
            scale.x = Health != 0 ? (1.0f * Health) / HealthMax : 0;
            HealthBar.transform.localScale = scale;
        }
    }

    public void SetFeverBar(float ratio)
    {
        if (FeverBar != null)
        {
            Vector3 scale = Vector3.one;
            // Width is the given ratio, but it is 0 while Scoring.Fever is 0, whatever ratio is
            // passed.
            scale.x = Scoring.Fever != 0 ? 1.0f * ratio : 0;
            FeverBar.transform.localScale = scale;
        }
    }

    public void ChangeSpeed(float speed)
    {
        CancelInvoke(Method.DistanceCount);
        // Restarts the distance ticks at the new interval, with an immediate first tick.
        InvokeRepeating(Method.DistanceCount, 0, speed);
    }

    public void HealthIconPush()
    {
        HealthAnimator.SetTrigger(Mecanim.Push);
    }

    public void FeverIconPush()
    {
        FeverAnimator.SetTrigger(Mecanim.Push);
    }

    public void GameOver()
    {
        IsTimeCount = false;

        GameStateScript.State = GameStateScript.StateKind.GameOver;
        Common.GameCanvas.Monster.AllEnemyEnabled(false);
        Common.Sound.stopBgm();
        Common.Sound.stopSE(null);
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Sound.SEKind.SEBomb1));

        // Reports ConnectionManager.StateKind.GAME_CLEAR only when an object named
        // ConnectionManager exists.
        GameObject obj = GameObject.Find( "ConnectionManager" );
        if( obj != null )
        {
            ConnectionManager _connection = obj.GetComponent< ConnectionManager >();
            _connection.SetConnection( ConnectionManager.StateKind.GAME_CLEAR );
        }


        if (Controller as GameCanvasController)
        {
            GameCanvasController canvas = Controller as GameCanvasController;
            canvas.GameOver();
        }
    }
}
