/*
 * Shared base for enemy bullets: damage, a boss flag, and the transform cached in Awake for
 * subclasses.
 */
using UnityEngine;

public class MonsterFireBase : MonoBehaviour
{
    #region common field
    public int Attack;
	public bool IsBoss;

	protected Transform _transform;
	#endregion


	#region Unity method
	protected virtual void Awake()
    {
        _transform = this.gameObject.transform;
    }

	#endregion

}
