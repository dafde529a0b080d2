/*
 * Pause menu that GameMainWindow.Pause opens after pausing the game. Return resumes play and
 * destroys the window, Give Up fades out to the menu scene, and OsusumeButton calls
 * Common.Advert.ShowOsusume.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePoseWindow : WindowBase
{
    public Button ReturnButton;
    public Button GiveUpButton;
    public Button OsusumeButton;

    private void Start()
    {
       AddListener();
    }

    private void AddListener()
    {
        ReturnButton.onClick.AddListener(() => {
            if (Controller as GameCanvasController)
            {
                GameCanvasController canvas = Controller as GameCanvasController;
                canvas.Pause(false);
                // Destroying the window makes the controller's next ShowPose build a new one.
                Destroy(gameObject);
            }
        });
        GiveUpButton.onClick.AddListener(() => {
            if (Controller as GameCanvasController)
            {
                // The listeners are dropped first, so further taps on any pause button do nothing
                // during the fade.
                RemoveListener();
                GameCanvasController canvas = Controller as GameCanvasController;
                // Time is restored here, after Pause(true) had set it to 0, before the fade
                // begins.
                Time.timeScale = 1; // resume
                Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Sound.SEKind.SEDecision3));
                canvas.WhiteOut(() => {
                    canvas.TransitionMenu();
                }, 100, true);
            }
        });
        OsusumeButton.onClick.AddListener(() => {
            Common.Advert.ShowOsusume();
        });
    }
    private void RemoveListener()
    {
        ReturnButton.onClick.RemoveAllListeners();
        GiveUpButton.onClick.RemoveAllListeners();
        OsusumeButton.onClick.RemoveAllListeners();
    }
}
