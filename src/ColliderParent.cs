/*
 * Forwards bullet and bomb-blast damage that hits this extra collider to the MonsterBase set in
 * Parent.
 */
using UnityEngine;

/// <summary> 当たり判定を拡張した用途用クラス </summary>
public class ColliderParent : MonsterBase
{
    /// <summary> 本体 </summary>
    public MonsterBase Parent;

    public override void HitAmmo(int aDamage)
    {
        Parent.HitAmmo(aDamage);
    }

    public override void HitBombBlast(int aDamage)
    {
        Parent.HitBombBlast(aDamage);
    }
}
