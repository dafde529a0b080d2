/*
 * Stops every particle system under this object so no new particles spawn, then waits lifeTime
 * seconds in a coroutine and destroys the whole GameObject.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 親から切り離されたパーティクル(ミサイルの軌跡など)を、出ている粒が消えるまで残してから消す.
/// </summary>
public class ParticleDetacherWithCall : MonoBehaviour
{
    /// <summary>
    /// 放出を止め、lifeTime 秒後に自分を消します.
    /// 呼ぶ側は先に親を付け替えておく (親といっしょに消されないように).
    /// </summary>
    /// <param name="lifeTime">出ている粒が消えるまでの時間(秒).</param>
    public void Detach(float lifeTime)
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }
        StartCoroutine(Finish(lifeTime));
    }

    private IEnumerator Finish(float lifeTime)
    {
        // The coroutine belongs to this component, so destroying or deactivating the object
        // earlier cancels the pending Destroy.
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
}
