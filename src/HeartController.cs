/*
 * Tracks a five-heart stamina pool stored through SaveDataManager, where one heart comes back
 * every need_recover_time seconds and a separate stock of extra hearts tops the pool up. On Awake
 * it first moves stock into the pool. It then replays the time passed since the saved recovery
 * timestamp to award missed hearts, and starts a once-per-second timer that drives the header
 * countdown. The saved recovery string holds the moment the next heart is due, and recovTime
 * mirrors it in memory. RefreshDisplayHeart cancels and restarts that timer, so repeated refreshes
 * do not stack timers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
/// <summary>
/// ハート回復 （15分で１ハート回復する）
/// </summary>
public class HeartController : MonoBehaviour
{
    public List<GameObject> Effect;
    /// <summary>
    /// 900 seconds, i.e. 15 minutes per heart; both time loops build their TimeSpan step from it.
    /// </summary>
    public static int need_recover_time = 900;   //回復に必要な時間（秒単位）
    /// <summary>
    /// When the next heart is due; DispRemainTime subtracts the current time from it to get the
    /// countdown.
    /// </summary>
    public DateTime recovTime;
    /// <summary>
    /// Set true when CalculateRecoveryTime finishes and cleared when the app is paused.
    /// </summary>
    private bool time_calculate_comp;       //HPの回復時間の計算が終わったか

    private UIHeaderController headerController;
    private GameObject heartObject;
    private void Awake()
    {
        //スタミナ取得
        CheckStockHeart();
        // Runs after the stock top-up, so a pool already filled to 5 by stock skips the time
        // replay and just sets recovTime to now.
        CalculateRecoveryTime();
        //1秒間隔で呼ぶ
        InvokeRepeating ("CoroutineDispRecovTime", 1.0f, 1.0f);
    }


    /// <summary>
    /// 画面が表示された際のハートのチェック。
    /// </summary>
    public void CheckStockHeart()
    {
        SaveDataManager SaveMg = SaveDataManager.Instance;

        //ハートが５未満かつ、　プレミアムハート（stock）が１以上
        if( (SaveMg.GetHeart() < 5 ) && (0 < SaveMg.GetStockHeart()) )
        {
            //ハートが最大数になるスタミナの数
            int needStock = 5 - SaveMg.GetHeart();

            // Example: heart 2, stock 5 gives needStock 3, so stock drops to 2 and heart becomes
            // 5.
            if(needStock <= SaveMg.GetStockHeart() ) { 
                SaveMg.SaveStockHeart( SaveMg.GetStockHeart() - needStock );
                SaveMg.SaveHeart( 5);
            }
            else
            {
                // Example: heart 2, stock 1 gives heart 3 and stock 0.
                SaveMg.SaveHeart(SaveMg.GetHeart() + SaveMg.GetStockHeart() );
                SaveMg.SaveStockHeart(0);
            }
        }
        // Flushes PlayerPrefs to disk before the icons are redrawn.
        UnityEngine.PlayerPrefs.Save();
        ShowHeartCount();
    }

    /// <summary>
    /// 一度呼出しただけでは時間が最新化されず次のタイミングで
    /// 更新が行われない為に、現在時間で一度描画しなおす
    /// </summary>
    public void UpdateImmediately()
    {

        // Order: redraw the timer text with the current time, apply stock, then recalculate and
        // restart the one-second timer.
        CoroutineDispRecovTime();
        CheckStockHeart();
        RefreshDisplayHeart();

    }
    /// <summary>
    /// ハート回復時間のチェック
    /// </summary>
    private void CalculateRecoveryTime()
    {
        SaveDataManager SaveMg = SaveDataManager.Instance;

        // 最後にハートが回復した時間を変更
        // 行動開始の時間に対してどれぐらいハートを消費しているのか
        if (string.Empty == SaveMg.GetRecoveryTime())
        {
            //回復時間の計算が終わったフラグを立てる
            time_calculate_comp = true;
            return;
        }

        //時間が入っている時

        //前回回復時間を取得
        DateTime TempRecovTime = DateTime.Parse( SaveMg.GetRecoveryTime() );
        // Taken once, so every loop pass compares against the same instant.
        DateTime currentTime = DateTime.Now;

        //1stockの回復にするために使用
        TimeSpan need_time = new TimeSpan(0, 0, need_recover_time);

        // Each pass awards one heart whose due time has passed and advances it by 15 minutes.
        // Example: due T, now T+40 min, heart 2: hearts become 3, 4 and 5 at T, T+15 and T+30, and
        // the saved due time ends at T+45.
        while(true)
        {

            // リカバリ時間をデフォルトの値に適用して回復させる
            recovTime = TempRecovTime;

            if ( SaveMg.GetHeart() >= 5)
            {
                // At full hearts there is no pending recovery, so the due time is pinned to now.
                recovTime = currentTime;

                time_calculate_comp = true;
                break;
            }


            DateTime temp = TempRecovTime + need_time;

            //現在時間を取得
            if (currentTime > recovTime)
            {
                //ハートを１つ回復
                SaveMg.SaveHeart(SaveMg.GetHeart() + 1);
                recovTime = temp;
                TempRecovTime = temp;
                // Saved after every award, so an interrupted replay resumes from the last heart
                // granted.
                SaveMg.SaveRecoveryTime(recovTime.ToString());
            }

            // その時間以前なら
            if (temp >= currentTime)
            {
                // The next due time is still in the future, so replay stops here.
                time_calculate_comp = true;

                break;
            }
        }
    }

    /// <summary>
    /// 時間を表示
    /// </summary>
    public void CoroutineDispRecovTime()
    {
        getHeartObject();
        // Three cases: below 5 with no stock shows the countdown, at least 5 with no stock shows
        // "MAX", and exactly 5 with stock shows "+stock"; more than 5 with stock matches none, so
        // the text stays as it was.
        SaveDataManager SaveMg = SaveDataManager.Instance;

        // ハートが5つ以下かつプレミアムハートが0の時

        //５以下
        if ((SaveMg.GetHeart() < 5) &&
            (0 >= SaveMg.GetStockHeart()))
        {
            DispRemainTime();

        }
        //5つ以上かつプレミアムハートが0の時
        else if (
            (5 <= SaveMg.GetHeart()) &&
            (0 >= SaveMg.GetStockHeart()))
        {
            //最大とする
            if (getHeaderController() != null)
            {
                getHeaderController().UpdateHeaderHeartRemainTime("MAX");
            }
        }
        //5つで、プレミアムハートが継続中の時
        else if (
        (SaveMg.GetHeart() == 5) &&
        (0 < SaveMg.GetStockHeart()))
        {
            //プレミアムハートを表示する
            if (getHeaderController() != null)
            {
                headerController.UpdateHeaderHeartRemainTime("+" + SaveMg.GetStockHeart().ToString());
            }
        }

    }

    /// <summary>
    /// ハートの回復時間を表示
    /// </summary> 分:秒
    private void DispRemainTime()
    {
        SaveDataManager SaveMg = SaveDataManager.Instance;
        //表示時間を計算
        TimeSpan remainTime = recovTime.Subtract(DateTime.Now);

        if (getHeaderController() != null)
        {
            getHeaderController().UpdateHeaderHeartRemainTime(remainTime);
        }

        // Past the due time both components go zero or negative. Example: due 3 s ago gives -3
        // seconds, so one heart is awarded.
        if (0 >= remainTime.Minutes && 0 >= remainTime.Seconds)
        {

            //ハートを１つ回復
            SaveMg.SaveHeart(SaveMg.GetHeart() + 1);

            TimeSpan need_time = new TimeSpan(0, 0, need_recover_time);
            // The next due time is counted from now, not from the old due time.
            recovTime = DateTime.Now + need_time;
            SaveMg.SaveRecoveryTime(recovTime.ToString());

            // Re-enters CoroutineDispRecovTime, but recovTime is now 15 minutes ahead, so no
            // second heart is awarded.
            UpdateImmediately();
        }

    }

    /// <summary>
    /// ハートを表示
    /// </summary>
    public void ShowHeart()
    {
        ShowHeartCount();
    }

    /// <summary>
    /// ハートを非表示
    /// </summary>
    public void DisableHeart()
    {
        getHeartObject().SetActive(false);



    }


    /// <summary>
    /// ハート再表示
    /// </summary>
    public void EnableHeart()
    {
        getHeartObject().SetActive(true);
    }

    /// <summary>
    /// ハート表示削除
    /// </summary>
    public void DestroyHeart()
    {
        if (heartObject != null)
        {
            Destroy(heartObject);
        }
    }

    /// <summary>
    /// ハートのスプライトを変更
    /// </summary>
    private void ShowHeartCount()
    {
        SaveDataManager SaveMg = SaveDataManager.Instance;

        if (getHeartObject() == null) { return; }


        //hearts.
        for (int i = 1; i < 6; i++)
        {
            // Children h1 to h5 map to heart slots. Example: heart 3 enables h1 to h3 and hides h4
            // and h5.
            if (null != getHeartObject().transform.FindChild("h" + i).gameObject)
            {
                if (SaveMg.GetHeart() < i)
                {
                    getHeartObject().transform.FindChild("h" + i).GetComponent<Image>().enabled = false;

                }
                else
                {
                    getHeartObject().transform.FindChild("h" + i).GetComponent<Image>().enabled = true;

                }
            }
        }
    }

    /// <summary>
    /// プレミアム時の文字を表示
    /// </summary>
    private void DispStockHeart()
    {
        SaveDataManager SaveMg = SaveDataManager.Instance;

        int StockHeart = SaveMg.GetStockHeart();

        int DigitNum = StockHeart.ToString().Length;
        //開始位置は-を数えるのでマイナスにしている
        //桁数(－１)＊２
        float StartPosX = -((DigitNum - 1) * 0.4f);

        int stockDigit = 1;

        // Writes the same "+N" text as the stock branch of CoroutineDispRecovTime.
        getHeaderController().UpdateHeaderHeartRemainTime("+" + StockHeart.ToString());
        }

    /// <summary>
    /// アプリケーションを一時停止された際に呼ばれる。
    /// （アプリケーションモードから戻って来たりした時も呼ばれる）
    /// バックグラウンドから第一画面に戻った、
    /// MainGameActivityからResultActivityに行ったりした時  
    /// </summary>
    /// <param name="pauseStatus"></param>
    void OnApplicationPause(bool pauseStatus)
    {

        // Resuming recalculates hearts from saved time, because the timer does not run while the
        // app is paused.
        if (pauseStatus)
        {
            //一時停止

            //回復時間の計算が終わったフラグを折る
            time_calculate_comp = false;
        }
        else
        {
            //再開
            RefreshDisplayHeart();
        }
    }

    /// <summary>
    /// ハートを強制表示更新
    /// </summary>
    public void RefreshDisplayHeart()
    {
        //一度呼び出す処理を止める。
        //画面を開いたタイミングと、オプションからアプリケーションに戻って来た時と
        //メニューから開いた時（オプション→ゲーム内メニュー）に表示を予備桁数分小さくしないか
        //画面ロード時（メインゲーム画面→選手画面など)に同時に２つ呼ばれて２回ロードされるのを防ぐ為
        CancelInvoke("CoroutineDispRecovTime");


        //回復時間を計算しなおす
        CalculateRecoveryTime();
        // Time replay runs before the stock top-up here, the reverse of Awake.
        CheckStockHeart();
                
        //1秒間隔で呼ぶ
        InvokeRepeating("CoroutineDispRecovTime", 1.0f, 1.0f);
    }

    /// <summary>
    /// ヘッダーコントローラー取得
    /// </summary>
    /// <returns></returns>
    private UIHeaderController getHeaderController()
    {
        if(headerController == null)
        {
            // Looked up once and cached afterwards.
            headerController = GameObject.Find("Canvas").GetComponentInChildren<UIHeaderController>();
        }
        return headerController;
    }


    /// <summary>
    /// 
    /// ハートオブジェクトゲッター
    /// 
    /// </summary>
    /// <returns>ハートオブジェクト</returns>
    public GameObject getHeartObject()
    {
        // Re-resolved on every call; if Canvas or the header is missing, the last cached panel is
        // returned, which can be null.
        if (GameObject.Find("Canvas") != null)
        {
            if (GameObject.Find("Canvas").GetComponentInChildren<UIHeaderController>() != null)
            {
                heartObject = GameObject.Find("Canvas").GetComponentInChildren<UIHeaderController>().HeartPanel.gameObject;
            }
        }

        return heartObject;
    } 
}
