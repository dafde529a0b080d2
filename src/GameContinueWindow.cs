/*
 * Continue prompt shown by GameCanvasController.GameOver. Yes spends a heart and resumes play at
 * full health, and No fades to the result window. Heart icons beyond the remaining count are
 * hidden, and the boss hint appears when KilledByBoss is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameContinueWindow : WindowBase
{
    public List<Image> Hearts;
    public Button YesButton;
    public Button NoButton;
    public GameObject Hint;


    private void Start()
    {
        SetHearts();
    }

    /// <summary>
    /// The controller calls this after the fade-in; if Controller is not a GameCanvasController,
    /// nothing is wired.
    /// </summary>
    public void AddListener()
    {
        if (Controller as GameCanvasController) {
            GameCanvasController canvas = Controller as GameCanvasController;
            YesButton.onClick.AddListener(() => {
                if (Controller as GameCanvasController)
                {
                    Scoring.Timer = 0;
                    // Spends a heart, refreshes the icons and saves, then refills health;
                    // Pause(false) sets the state back to GamePlay.
                    canvas.Hearts--;
                    SetHearts();
                    canvas.saveDataManager.SaveHeart(canvas.Hearts);   // save heart
                    canvas.Windows.Main.Health = canvas.Windows.Main.HealthMax;
                    canvas.Windows.Main.UpdateHealthBar();
                    canvas.Windows.Main.IsTimeCount = true;
                    canvas.Pause(false);
                    Destroy(gameObject);
                }
            });
            NoButton.onClick.AddListener(() => {
                Time.timeScale = 1; // resume
                canvas.WhiteOut(() => {
                    canvas.ShowResult();
                    Destroy(gameObject);
                });
            });
            if (canvas.KilledByBoss)
            {
                Hint.SetActive(true);
            }
        }
    }

    public void RemoveListener()
    {
        YesButton.onClick.RemoveAllListeners();
        NoButton.onClick.RemoveAllListeners();
    }

    public void SetHearts()
    {
        if (Controller as GameCanvasController) {
            GameCanvasController canvas = Controller as GameCanvasController;
            int index = 0;
            foreach (Image heart in Hearts)
            {
                // Hides every icon at index Hearts or above, so with Hearts at 3, icons 3 and 4 go
                // dark; icons are never re-enabled here.
                if (heart != null && index > canvas.Hearts - 1)
                {
                    heart.enabled = false;
                }
                index++;
            }
        }
    }
}
