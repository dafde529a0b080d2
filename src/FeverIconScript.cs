using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メイン画面のフィーバーアイコン.
/// フィーバー中はアイコンの絵をフィーバー用に替え、エフェクトを出す.
/// </summary>
public class FeverIconScript : MonoBehaviour
{
    /// <summary>
    /// アイコン.
    /// </summary>
    public Image Icon;

    /// <summary>
    /// 通常時の絵.
    /// </summary>
    public Sprite NormalSprite;

    /// <summary>
    /// フィーバー中の絵.
    /// </summary>
    public Sprite FeverSprite;

    /// <summary>
    /// フィーバー中に出すエフェクト.
    /// </summary>
    public GameObject Effect;

    /// <summary>
    /// フィーバー表示を切り替えます.
    /// </summary>
    /// <param name="aFever">フィーバー中かどうか.</param>
    public void Fever(bool aFever)
    {
        Icon.sprite = aFever ? FeverSprite : NormalSprite;
        if (Effect != null)
        {
            Effect.SetActive(aFever);
        }
    }
}
