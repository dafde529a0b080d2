using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 親から切り離されたパーティクル(ミサイルの軌跡など)を、出ている粒が消えるまで残してから消す.
/// 消すときに、渡されたコールバックを呼ぶ.
/// </summary>
public class ParticleDetacherWithCall : MonoBehaviour
{
    /// <summary>
    /// 放出を止め、lifeTime 秒後に自分を消してコールバックを呼びます.
    /// 呼ぶ側は先に親を付け替えておく (親といっしょに消されないように).
    /// </summary>
    /// <param name="lifeTime">出ている粒が消えるまでの時間(秒).</param>
    /// <param name="callback">消すときに呼ぶ. 無くてもよい.</param>
    public void Detach(float lifeTime, Action callback = null)
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }
        StartCoroutine(Finish(lifeTime, callback));
    }

    private IEnumerator Finish(float lifeTime, Action callback)
    {
        yield return new WaitForSeconds(lifeTime);
        if (callback != null)
        {
            callback();
        }
        Destroy(gameObject);
    }
}
