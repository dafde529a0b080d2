using UnityEngine;

/// <summary>
/// ウィンドウ用キャンバスの格納庫.
/// ウィンドウ用キャンバスのプレハブが持ち、GameCanvasController.CreateWindow はここの Canvas を複製して、
/// その CanvasController が持つウィンドウを取り出す.
/// </summary>
public class WindowHangar : MonoBehaviour
{
    /// <summary>
    /// ウィンドウ用キャンバス (CanvasController と同じオブジェクトにあるもの).
    /// </summary>
    public Canvas Canvas;
}
