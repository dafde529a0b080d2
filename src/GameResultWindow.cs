/*
 * Settles a finished run once, when the window starts: it records a higher score, banks the hearts
 * picked up, credits coins and multiplied experience, then fills the texts. Input is enabled only
 * after the white fade-in ends. The return button then goes to the level-up screen or back to the
 * menu, and it removes its own listener first so a second tap can't start the transition again.
 */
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

    /// <summary>
    /// 今回のスコア (アイテム02 で2倍). 表示、ハイスコア、サーバー送信 (ClearConnection) で同じ値.
    /// </summary>
    public static int PlayScore()
    {
        // Example: Scoring.Score 1200 with Item02 held gives 2400, and that same value drives the
        // record check and the experience gain below.
        return Common.Cache.Players.Holder.Item02 > 0 ? Scoring.Score * 2 : Scoring.Score;
    }

    private void Start()
    {
        SaveDataManager saveDataManager = SaveDataManager.Instance;

        // ハイスコア
        int score = PlayScore();
        // The comparison is strictly greater, so a score that ties the saved high score is not a
        // new record and is not written again.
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
        // Flushes PlayerPrefs to disk at this point, before the coin and experience steps run.
        PlayerPrefs.Save();

        // コイン (アイテム03 で2倍)
        int coin = Common.Cache.Players.Holder.Item03 > 0 ? Scoring.Coin * 2 : Scoring.Coin;
        Common.Cache.Game.Load();
        Common.Cache.Game.ChangeCoin(coin);
        Common.Cache.Game.Save();

        // 経験値 (スコアの分だけ、アイテム01 で2倍、アイテム07 で3倍)
        Common.Cache.Players.Load();
        int experienceBefore = Common.Cache.Players.Experience;
        // The multipliers stack: a score of 1000 with both Item01 and Item07 held adds 1000 × 2 ×
        // 3 = 6000.
        Common.Cache.Players.AddExperience(score * (Common.Cache.Players.Holder.Item01 > 0 ? 2 : 1) * (Common.Cache.Players.Holder.Item07 > 0 ? 3 : 1));
        Common.Cache.Players.Save();
        // The gain shown is read back as after minus before rather than taken from the amount
        // passed in, so it reflects whatever AddExperience actually applied.
        int experienceAfter = Common.Cache.Players.Experience;

        Score.text = score.ToString();
        HighScore.text = saveDataManager.GetHighScores().ToString();
        Coin.text = coin.ToString();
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
            // Nothing happens on a tap unless Controller is a GameCanvasController; the listener
            // is removed only inside this branch.
            if (Controller as GameCanvasController)
            {
                RemoveListener();
                Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Sound.SEKind.SEUnitControl));
                GameCanvasController canvas = Controller as GameCanvasController;
                // The level-up path destroys this window after the fade, while the menu path
                // leaves it to the transition.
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
