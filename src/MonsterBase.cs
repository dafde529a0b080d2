/*
 * Base for damageable monsters; subclasses handle bullet and bomb-blast damage.
 */
using UnityEngine;

public abstract class MonsterBase : MonoBehaviour
{
    public bool IsBoss = false;

    public abstract void HitAmmo(int aDamage);

    public abstract void HitBombBlast(int aDamage);
}
