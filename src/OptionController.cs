/*
 * Manages a group of option objects ("funnels") that act as one. ActiveSwitch shows or hides all
 * of them and records the state in IsActive. SetSprite tints them, and SetAmmo clones a given
 * bullet at each funnel's position under the ammo container. With an empty Funnels list, every
 * method does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// オプションコントローラ.
/// </summary>
public class OptionController : MonoBehaviour
{
    /// <summary>
    /// オプション達.
    /// </summary>
    public List<GameObject> Funnels;

    /// <summary>
    /// オプションは有効かどうか.
    /// </summary>
    public bool IsActive = false;

    /// <summary>
    /// オプションの表示切替.
    /// </summary>
    /// <param name="value">オプション表示するかどうか.</param>
    public void ActiveSwitch(bool value)
    {
        // IsActive is what MainCharacter checks before asking for extra bullets.
        this.IsActive = value;
        foreach (GameObject f in this.Funnels)
        {
            f.SetActive(value);
        }
    }

    /// <summary>
    /// スプライトの色を指定します.
    /// </summary>
    /// <param name="aColor">色.</param>
    public void SetSprite(Color aColor)
    {
        foreach (GameObject f in this.Funnels)
        {
            // Each funnel needs a SpriteRenderer for this tint.
            SpriteRenderer s = f.GetComponent<SpriteRenderer>();
            s.color = aColor;
        }
    }

    /// <summary>
    /// 出す弾を指定します.
    /// </summary>
    /// <param name="aAmmo">プレイヤーの弾.</param>
    public void SetAmmo(GameObject aAmmo)
    {
        foreach (GameObject f in this.Funnels)
        {
            // The clone copies the passed live bullet, and it is placed at the funnel's position
            // with no rotation.
            GameObject b = Instantiate(aAmmo, f.transform.position, Quaternion.identity) as GameObject;
            Transform t = b.transform;
            t.parent = Common.GameCanvas.Container.Ammo.transform;

        }
    }
    
}
