/*
 * Two list kinds, with REQUEST as 0 and PRESENT as 1.
 */
using UnityEngine;

// 種別
public enum ListKind
{
    REQUEST,    // リクエスト
    PRESENT,    // プレゼント
}
