/*
 * While its object is active, fires one missile every Interval seconds from its own position and
 * parents each one under the game canvas's Ammo container. Each missile gets a target from
 * RandomDefaultTarget, the Attack of the MainCharacter above it when there is one, and an upward
 * launch velocity scaled by the missile's own Speed. OnEnable starts the repeat and OnDisable
 * cancels it, so showing or hiding the object turns firing on and off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フィーバー中の自機.
/// 自機のフィーバー表示(MainCharacter.Fever)に付いていて、それが表示されている間、ミサイルを撃ち続ける.
/// ミサイルの目標は出撃中の敵から選び、敵がいなければ既定の目標から選ぶ.
/// </summary>
public class FeverScript : MonoBehaviour
{
    protected struct Method
    {
        /// <summary>
        /// Must match the method name Launch, because InvokeRepeating looks the method up by this
        /// string.
        /// </summary>
        public const string Launch = "Launch";
    }

    /// <summary>
    /// ミサイルのプレハブ.
    /// </summary>
    public GameObject MissileHangar;

    /// <summary>
    /// ミサイルの発射間隔(秒).
    /// </summary>
    public float Interval = 0.25f;

    /// <summary>
    /// 発射時の向きのぶれ(度). 真上からこの角度まで左右にぶれる.
    /// </summary>
    public float Spread = 30.0f;

    /// <summary>
    /// 敵がいないときの目標 (画面上に置いた点).
    /// </summary>
    public List<GameObject> DefaultTargets;

    void OnEnable()
    {
        // The first shot fires at once; Interval is read only here, so a later change takes effect
        // only after the object is re-enabled.
        InvokeRepeating(Method.Launch, 0, Interval);
    }

    void OnDisable()
    {
        CancelInvoke(Method.Launch);
    }

    /// <summary>
    /// ミサイルを1発撃ちます.
    /// </summary>
    void Launch()
    {
        // The repeat keeps running while the game is not in play; those calls simply skip firing.
        if (!GameStateScript.IsPlay())
        {
            return;
        }

        GameObject clone = Common.LoadGameObject(MissileHangar, transform.position, Quaternion.identity);
        clone.transform.parent = Common.GameCanvas.Container.Ammo.transform;

        Missile missile = clone.GetComponent<Missile>();
        missile.Fever = this;
        missile.Control.Target = RandomDefaultTarget();
        MainCharacter player = GetComponentInParent<MainCharacter>();
        if (player != null)
        {
            missile.Damage = player.Attack;
        }

        // 上向きに撃ち出す.
        float angle = 90.0f + Random.Range(-Spread, Spread);
        Rigidbody2D body = clone.GetComponent<Rigidbody2D>();
        // The angle lies within 90 ± Spread degrees; with Spread 30, for example, 60 degrees gives
        // the direction (0.5, 0.87) before it is multiplied by missile.Speed.
        body.velocity = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * missile.Speed;
    }

    /// <summary>
    /// ミサイルの目標を無作為に選びます. 出撃中の敵がいればその中から、いなければ既定の目標から.
    /// </summary>
    /// <returns>目標. 何も無ければ null.</returns>
    public GameObject RandomDefaultTarget()
    {
        GameObject target = null;
        if (Common.GameCanvas.Formation != null)
        {
            target = Common.GameCanvas.Formation.RandomTarget();
        }
        // DefaultTargets has to be a list; with no formation target and an empty list, the result
        // is null.
        if (target == null && DefaultTargets.Count > 0)
        {
            target = DefaultTargets[Random.Range(0, DefaultTargets.Count)];
        }
        return target;
    }
}
