/*
 * Three heart states with the implicit values 0, 1 and 2.
 */
using UnityEngine;

// 種別
public enum HeartPresentStatus
{
    HEART_NORMAL,      // ノーマル
    HEART_BACK,        // 送り
    HEART_REQUEST,     // 請求
}
