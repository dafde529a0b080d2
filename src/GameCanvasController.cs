/*
 * Drives the in-game UI by keeping one prefab holder and one cached instance for each window kind,
 * and it builds each window lazily from a cloned canvas prefab. Start fixes the frame rate, seeds
 * Random from the clock and loads Hearts from save data. GameMainWindow calls Pause and GameOver
 * on it. GameOver shows the continue window while Hearts is above zero and the result window
 * otherwise, each between WhiteOut and WhiteIn.
 */
using UnityEngine;

public class GameCanvasController : CanvasController
{
    /// <summary>
    /// These are the prefab sources that CreateWindow clones, one for each window kind.
    /// </summary>
    [System.Serializable]
    public class CanvasHangar
    {
        public WindowHangar Main;
        public WindowHangar Adventure;
        public WindowHangar Pose;
        public WindowHangar Continue;
        public WindowHangar Result;
        public WindowHangar LevelUp;
    }

    /// <summary>
    /// This is the cache of live windows; each Show method fills its slot on first use and reuses
    /// it afterwards.
    /// </summary>
    [System.Serializable]
    public class WindowKind
    {
        public GameMainWindow Main;
        public GameAdventureWindow Adventure;
        public GamePoseWindow Pose;
        public GameContinueWindow Continue;
        public GameResultWindow Result;
        public GameLevelUpWindow LevelUp;
    }

    public CanvasHangar Canvases;
    public GameStateScript State;
    public GameLevelManager Level;
    public MainController PlayerController;
    public GUIScript HeadUp;
    public MonsterFactory Monster;
    public FormationScript Formation;
    public MakeItem Item;
    public BarricadeFactory Barricade;
    public GameContainer Container;
    public CarrierContainer Carrier;
    public WindowKind Windows;
    /// <summary>
    /// Copy of Time.timeScale, refreshed every frame in Update.
    /// </summary>
    public float TimeScale;
    public SaveDataManager saveDataManager;  
    /// <summary>
    /// Continues left, capped at 5 in Start; the continue window decrements and saves it.
    /// </summary>
    public int Hearts;
    /// <summary>
    /// GameMainWindow.RemoveHealth sets this at zero health; when it is true, the continue window
    /// shows its hint.
    /// </summary>
    public bool KilledByBoss;

	protected override void Awake()
	{
        saveDataManager = SaveDataManager.Instance;
    }

	protected override void Start () 
	{
        Application.targetFrameRate = 59;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        System.DateTime now = System.DateTime.Now;
        // The seed is the sum of the year, month, day, minute, second and millisecond fields; the
        // hour is left out.
        int seed = now.Year + now.Month + now.Day + now.Minute + now.Second + now.Millisecond;
        Random.seed = seed;

        int heart = saveDataManager.GetHeart();
        // A saved value of 7 gives 5 Hearts, while 3 stays 3.
        Hearts = heart > 5 ? 5 : heart;
    }

    protected override void Update()
    {
        TimeScale = Time.timeScale;
    }

    protected virtual void OnApplicationPause(bool pause)
    {
        // Forces a garbage collection only when the app is paused, not when it resumes.
        if (pause)
        {
            System.GC.Collect();
        }
    }

    public void Pause(bool b)
    {
        // Pausing stops time first; resuming sets state and re-enables enemies, then restores time
        // last.
        if (b)
        {
            Time.timeScale = 0;
            GameStateScript.State = GameStateScript.StateKind.Pause;
            Common.GameCanvas.Monster.AllEnemyEnabled(false);
        }
        else
        {
            GameStateScript.State = GameStateScript.StateKind.GamePlay;
            Common.GameCanvas.Monster.AllEnemyEnabled(true);
            Time.timeScale = 1;
        }
    }

    public void GameOver()
    {
        // The continue buttons are wired only after the fade-in ends; with no hearts left, the
        // result window is shown instead.
        if (Hearts > 0)
        {

            WhiteOut(() => {
                ShowContinue();
                WhiteIn(() => {
                Windows.Continue.AddListener();
                });
            });
        }
        else
        {
            WhiteOut(() => {
                ShowResult();
                WhiteIn(() => {
                });
            });
        }
    }

    public void TransitionMenu()
    {
        Application.LoadLevel("UIMenu2");
    }

    public GameMainWindow ShowMain()
    {
        // Unity treats a destroyed window as equal to null, so a window that destroyed itself is
        // rebuilt on the next call.
        if (Windows.Main == null)
        {
            Windows.Main = CreateWindow(Canvases.Main) as GameMainWindow;
        }
        // Controller is reassigned on every call, whether the window is cached or new.
        Windows.Main.Controller = this;
        return Windows.Main;
    }

    public GameAdventureWindow ShowAdventure()
    {
        if (Windows.Adventure == null)
        {
            Windows.Adventure = CreateWindow(Canvases.Adventure) as GameAdventureWindow;
        }
        Windows.Adventure.Controller = this;
        return Windows.Adventure;
    }

    public GamePoseWindow ShowPose()
    {
        if (Windows.Pose == null)
        {
            Windows.Pose = CreateWindow(Canvases.Pose) as GamePoseWindow;
        }
        Windows.Pose.Controller = this;
        return Windows.Pose;
    }

    public GameContinueWindow ShowContinue()
    {
        if (Windows.Continue == null)
        {
            Windows.Continue = CreateWindow(Canvases.Continue) as GameContinueWindow;
        }
        Windows.Continue.Controller = this;
        return Windows.Continue;
    }

    public GameResultWindow ShowResult()
    {
        if (Windows.Result == null)
        {
            Windows.Result = CreateWindow(Canvases.Result) as GameResultWindow;
        }
        Windows.Result.Controller = this;
        return Windows.Result;
    }

    public GameLevelUpWindow ShowLevelUp()
    {
        if (Windows.LevelUp == null)
        {
            Windows.LevelUp = CreateWindow(Canvases.LevelUp) as GameLevelUpWindow;
        }
        Windows.LevelUp.Controller = this;
        return Windows.LevelUp;
    }

    protected virtual WindowBase CreateWindow(WindowHangar hangar)
    {
        // The window is reparented under this object, keeping its local layout, before the
        // temporary canvas clone is destroyed, so the window survives.
        GameObject canvasObject = Instantiate(hangar.Canvas.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        CanvasController canvas = canvasObject.GetComponent<CanvasController>();
        canvas.Window.transform.SetParent(transform, false);
        Destroy(canvasObject);
        return canvas.Window;
    }
}
