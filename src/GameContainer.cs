using UnityEngine;

/// <summary>
/// ゲーム中に生成するオブジェクトの入れ物.
/// 生成したオブジェクトは種類ごとに、ここにある入れ物の子にする.
/// </summary>
public class GameContainer : MonoBehaviour
{
    /// <summary>
    /// 弾(自機の弾、敵の弾、シールド).
    /// </summary>
    public GameObject Ammo;

    /// <summary>
    /// エフェクト.
    /// </summary>
    public GameObject Effect;

    /// <summary>
    /// ステージ(背景とステージのエフェクト).
    /// </summary>
    public GameObject Stage;

    /// <summary>
    /// HUD(デンジャー、ワーニング、チェイン、フィーバーの表示).
    /// </summary>
    public GameObject Hud;

    /// <summary>
    /// アイテムとコイン.
    /// </summary>
    public GameObject Item;

    /// <summary>
    /// スコアボード.
    /// </summary>
    public GameObject Score;

    /// <summary>
    /// 敵.
    /// </summary>
    public GameObject Enemy;

    /// <summary>
    /// バリケード.
    /// </summary>
    public GameObject Barricade;
}
