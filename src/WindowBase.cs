using UnityEngine;

/// <summary>
/// ウィンドウの基底クラス.
/// ゲーム画面の各ウィンドウ(メイン、ポーズ、コンティニュー、リザルト、レベルアップ、アドベンチャー)の元.
/// </summary>
public class WindowBase : MonoBehaviour
{
    /// <summary>
    /// このウィンドウを出しているキャンバス.
    /// GameCanvasController.ShowXXX が入れる. シーンに最初から置かれたウィンドウは親のキャンバスを使う.
    /// </summary>
    public CanvasController Controller;

    protected virtual void Awake()
    {
        if (Controller == null)
        {
            Controller = GetComponentInParent<CanvasController>();
        }
    }

    /// <summary>
    /// ウィンドウを閉じます.
    /// </summary>
    public virtual void Close()
    {
        Destroy(gameObject);
    }
}
