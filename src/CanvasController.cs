/*
 * Fades a white cover child named White in and out, and calls callbacks when a fade ends. WhiteOut
 * and WhiteIn find the cover lazily, set its starting alpha and start a Fade coroutine tagged with
 * a new generation number. A newer fade makes every older coroutine stop, and their callbacks wait
 * in a shared list that the surviving fade runs when it finishes. Without a cover, only the stored
 * alpha moves, so callbacks still fire after the fade time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャンバスの制御.
/// ウィンドウ用キャンバスのプレハブでは、そのキャンバスが持つウィンドウ(Window)を渡す役.
/// ゲーム画面のキャンバス(GameCanvasController)では、白幕によるホワイトアウト/ホワイトインを受け持つ.
/// </summary>
/// <remarks>
/// 白幕はこのキャンバスの直下にある子オブジェクト "White" (Child.White).
/// その色(UI の Graphic か SpriteRenderer)のアルファを時間で変えてフェードする.
/// 白幕に Canvas があれば、WhiteOut の並び順指定はその Canvas の sortingOrder に入る.
/// 白幕が無いときも、フェードの時間が経ってからコールバックを呼ぶ.
/// </remarks>
public class CanvasController : MonoBehaviour
{
    /// <summary>
    /// 子オブジェクト名.
    /// </summary>
    protected struct Child
    {
        public const string White = "White";
    }

    /// <summary>
    /// このキャンバスが持つウィンドウ.
    /// </summary>
    public WindowBase Window;

    /// <summary>
    /// 白幕が透明から真っ白になるまでの時間(秒).
    /// </summary>
    public float FadeTime = 0.5f;

    /// <summary>
    /// 白幕.
    /// </summary>
    private GameObject white;

    /// <summary>
    /// 白幕の今のアルファ (白幕が無いときもこの値で時間を測る).
    /// </summary>
    private float whiteAlpha = 0;

    /// <summary>
    /// 白幕が画面を覆っているかどうか.
    /// </summary>
    private bool isWhiteShown = false;

    /// <summary>
    /// フェードの世代. 新しいフェードが始まると前のフェードはここで止まる.
    /// </summary>
    private int fadeGeneration = 0;

    /// <summary>
    /// フェードが終わったら呼ぶもの. 途中で次のフェードに替わったものは、その終わりに呼ぶ.
    /// </summary>
    private List<Action> fadeCallbacks = new List<Action>();

    protected virtual void Awake()
    {
        // Finding the cover in Awake adopts its scene state (active flag and alpha) before any
        // fade reads whiteAlpha.
        FindWhite();
    }

    protected virtual void Start()
    {
        // 派生クラスで開始時の処理を書く.
    }

    protected virtual void Update()
    {
        // 派生クラスで毎フレームの処理を書く.
    }

    /// <summary>
    /// ホワイトアウト: 白幕で画面を覆い、真っ白になったら callback を呼ぶ.
    /// 白幕は今あるウィンドウの上に出る(このあと出したウィンドウは白幕の上になる).
    /// </summary>
    /// <param name="callback">真っ白になったときに呼ぶ.</param>
    /// <param name="sortingOrder">overrideSorting のときの白幕の並び順.</param>
    /// <param name="overrideSorting">true なら白幕を sortingOrder で描く(シーンを移るときに全部を覆う).</param>
    public void WhiteOut(Action callback, int sortingOrder = 0, bool overrideSorting = false)
    {
        FindWhite();
        if (white != null)
        {
            white.SetActive(true);
            white.transform.SetAsLastSibling();
            SetWhiteSorting(sortingOrder, overrideSorting);
        }
        // If the cover is already shown, its current alpha is kept. A WhiteOut during a WhiteIn
        // then continues from the partial alpha instead of jumping to clear.
        if (!isWhiteShown)
        {
            SetWhiteAlpha(0);
        }
        isWhiteShown = true;
        StartFade(1, callback);
    }

    /// <summary>
    /// ホワイトイン: 白幕を透明にしていき、消えたら callback を呼ぶ.
    /// 白幕が出ていなければ、真っ白から始める.
    /// </summary>
    /// <param name="callback">白幕が消えたときに呼ぶ.</param>
    public void WhiteIn(Action callback)
    {
        FindWhite();
        // While a WhiteOut is still running, isWhiteShown is already true, so the fade to clear
        // starts from the present alpha.
        if (!isWhiteShown)
        {
            if (white != null)
            {
                white.SetActive(true);
                white.transform.SetAsLastSibling();
            }
            SetWhiteAlpha(1);
            isWhiteShown = true;
        }
        StartFade(0, callback);
    }

    /// <summary>
    /// 白幕の位置を指定します.
    /// </summary>
    public void SetWhitePosition(float x, float y, float z)
    {
        FindWhite();
        if (white != null)
        {
            white.transform.localPosition = new Vector3(x, y, z);
        }
    }

    /// <summary>
    /// 白幕を探す. 見つかったら、その今の状態(表示とアルファ)を引き継ぐ.
    /// </summary>
    private void FindWhite()
    {
        if (white != null)
        {
            return;
        }
        Transform child = transform.Find(Child.White);
        if (child == null)
        {
            return;
        }
        white = child.gameObject;
        // An inactive cover counts as hidden with alpha 0, whatever its color says.
        isWhiteShown = white.activeSelf;
        whiteAlpha = isWhiteShown ? GetWhiteAlpha() : 0;
    }

    private void StartFade(float to, Action callback)
    {
        if (callback != null)
        {
            fadeCallbacks.Add(callback);
        }
        // Raising the generation is what makes an earlier Fade coroutine stop at its next frame
        // check.
        fadeGeneration++;
        StartCoroutine(Fade(to, fadeGeneration));
    }

    private IEnumerator Fade(float to, int generation)
    {
        float from = whiteAlpha;
        // Duration scales with the distance left, so a fade from alpha 0.4 to 1 with FadeTime 0.5
        // takes 0.3 s. A zero distance skips the loop, and the fade finishes and runs its
        // callbacks inside the StartCoroutine call.
        float duration = FadeTime * Mathf.Abs(to - from);
        float time = 0;
        while (time < duration)
        {
            yield return null;
            if (generation != fadeGeneration)
            {
                // 次のフェードに替わった. コールバックはそちらの終わりに呼ばれる.
                yield break;
            }
            // Unscaled time keeps fades moving while Time.timeScale is 0.
            time += Time.unscaledDeltaTime;
            // On the last frame, time / duration can exceed 1; Lerp clamps it, so the alpha never
            // overshoots.
            SetWhiteAlpha(Mathf.Lerp(from, to, time / duration));
        }
        if (generation != fadeGeneration)
        {
            yield break;
        }
        SetWhiteAlpha(to);
        // Only a fade to clear hides the cover and resets its sorting, so the next WhiteOut starts
        // from the default order unless it asks to override.
        if (to <= 0)
        {
            isWhiteShown = false;
            if (white != null)
            {
                SetWhiteSorting(0, false);
                white.SetActive(false);
            }
        }

        // コールバックの中で次のフェードが始まることがあるので、先にリストを空ける.
        List<Action> callbacks = new List<Action>(fadeCallbacks);
        fadeCallbacks.Clear();
        foreach (Action callback in callbacks)
        {
            callback();
        }
    }

    private float GetWhiteAlpha()
    {
        Graphic graphic = white.GetComponent<Graphic>();
        if (graphic != null)
        {
            return graphic.color.a;
        }
        SpriteRenderer sprite = white.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            return sprite.color.a;
        }
        // A cover with neither component is read as fully opaque.
        return 1;
    }

    private void SetWhiteAlpha(float alpha)
    {
        // The stored alpha is updated even when there is no cover, because Fade measures its
        // distance from it.
        whiteAlpha = Mathf.Clamp01(alpha);
        if (white == null)
        {
            return;
        }
        // A cover with both a Graphic and a SpriteRenderer gets both updated.
        Graphic graphic = white.GetComponent<Graphic>();
        if (graphic != null)
        {
            Color color = graphic.color;
            color.a = whiteAlpha;
            graphic.color = color;
        }
        SpriteRenderer sprite = white.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            Color color = sprite.color;
            color.a = whiteAlpha;
            sprite.color = color;
        }
    }

    private void SetWhiteSorting(int sortingOrder, bool overrideSorting)
    {
        // Callers reach this only after checking that the cover was found, since white is used
        // without a null check.
        Canvas canvas = white.GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.overrideSorting = overrideSorting;
            // Turning the override off puts the order back to 0 on both the Canvas and the
            // SpriteRenderer.
            canvas.sortingOrder = overrideSorting ? sortingOrder : 0;
        }
        SpriteRenderer sprite = white.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.sortingOrder = overrideSorting ? sortingOrder : 0;
        }
    }
}
