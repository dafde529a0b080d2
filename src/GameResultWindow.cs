using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルトウィンドウ.
/// スコア、ハイスコア、コイン、経験値をセーブして表示し、ボタンでレベルアップかメニューへ.
/// スコアのサーバー送信(GAME_CLEAR)はゲームオーバー時に GameMainWindow が行う.
/// </summary>
public class GameResultWindow : WindowBase
{
    public Button ReturnButton;
    public Text Score;
    public Text HighScore;
    public Text Coin;
    public Text Experience;
    public GameObject NewRecord;

    private void Start()
    {
        SaveDataManager saveDataManager = SaveDataManager.Instance;

        // ハイスコア
        int score = Scoring.Score;
        bool isNewRecord = score > saveDataManager.GetHighScores();
        if (isNewRecord)
        {
            saveDataManager.SaveHighScores(score);
        }

        // ゲーム中に拾ったハートはとっておきハートへ
        if (Scoring.getHeart > 0)
        {
            saveDataManager.SaveStockHeart(saveDataManager.GetStockHeart() + Scoring.getHeart);
        }
        PlayerPrefs.Save();

        // コイン
        Common.Cache.Game.Load();
        Common.Cache.Game.ChangeCoin(Scoring.Coin);
        Common.Cache.Game.Save();

        // 経験値 (スコアの分だけ)
        Common.Cache.Players.Load();
        int experienceBefore = Common.Cache.Players.Experience;
        Common.Cache.Players.AddExperience(score);
        Common.Cache.Players.Save();
        int experienceAfter = Common.Cache.Players.Experience;

        Score.text = score.ToString();
        HighScore.text = saveDataManager.GetHighScores().ToString();
        Coin.text = Scoring.Coin.ToString();
        Experience.text = "経験値 + " + (experienceAfter - experienceBefore);
        if (NewRecord != null)
        {
            NewRecord.SetActive(isNewRecord);
        }

        Controller.WhiteIn(() => {
            AddListener();
        });
    }

    public void AddListener()
    {
        ReturnButton.onClick.AddListener(() => {
            if (Controller as GameCanvasController)
            {
                RemoveListener();
                Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Sound.SEKind.SEUnitControl));
                GameCanvasController canvas = Controller as GameCanvasController;
                if (Common.Cache.Players.IsGrowth())
                {
                    canvas.WhiteOut(() => {
                        canvas.ShowLevelUp();
                        Destroy(gameObject);
                    });
                }
                else
                {
                    canvas.WhiteOut(() => {
                        canvas.TransitionMenu();
                    }, 100, true);
                }
            }
        });
    }

    public void RemoveListener()
    {
        ReturnButton.onClick.RemoveAllListeners();
    }
}
