/*
 * Keeps the weapon items picked up while a gun is equipped. Each item's type is appended to Cargo
 * and shown on the next carrier object with the item's sprite, and the item is then consumed
 * through its Contact. IsTriple reports the pickup that brings the count to exactly three, while
 * MoreTriple checks for three or more together with a weapon type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャリアコンテナ.
/// 銃火器を装備中に拾った武器アイテムを、キャリアとして積んでおく入れ物.
/// キャリアが3機(トリプル)そろうと、自機にオプションが付く.
/// 積んだキャリアはゲーム中ずっと残り、そのあと武器に持ち替えたときもオプションが付く.
/// </summary>
public class CarrierContainer : MonoBehaviour
{
    /// <summary>
    /// オプションが付くキャリアの数.
    /// </summary>
    public const int Triple = 3;

    /// <summary>
    /// キャリアの表示. 積んだ順に、積んだアイテムの絵で表示する.
    /// </summary>
    public List<GameObject> Carriers;

    /// <summary>
    /// 積んだアイテムの種類 (Define.State.Item).
    /// </summary>
    public List<int> Cargo;

    void Awake()
    {
        // All carriers start hidden; AddCarrier reveals them one at a time in cargo order.
        foreach (GameObject carrier in Carriers)
        {
            carrier.SetActive(false);
        }
    }

    /// <summary>
    /// 拾ったアイテムをキャリアとして積みます. アイテムは取得した扱いで消える.
    /// </summary>
    /// <param name="item">拾った武器アイテム.</param>
    public void AddCarrier(ItemScript item)
    {
        Cargo.Add(item.itemType);

        int index = Cargo.Count - 1;
        // Cargo keeps growing past the number of carrier objects; items beyond it are recorded but
        // not shown.
        if (index < Carriers.Count)
        {
            GameObject carrier = Carriers[index];
            carrier.SetActive(true);
            SpriteRenderer itemImage = item.GetComponent<SpriteRenderer>();
            SpriteRenderer carrierImage = carrier.GetComponent<SpriteRenderer>();
            if (itemImage != null && carrierImage != null)
            {
                carrierImage.sprite = itemImage.sprite;
            }
        }

        item.Contact(item.transform.position);
    }

    /// <summary>
    /// 今積んだキャリアでトリプルになったかどうか.
    /// </summary>
    public bool IsTriple()
    {
        // This is an equality test, not at-least, so with four items it is false; it is true only
        // right after the third pickup.
        return Cargo.Count == Triple;
    }

    /// <summary>
    /// キャリアがトリプル以上で、持ち替えたユニットが武器かどうか (オプションを付けるか).
    /// </summary>
    /// <param name="aType">持ち替えたユニット (Define.State.Item).</param>
    public bool MoreTriple(int aType)
    {
        if (Cargo.Count < Triple)
        {
            return false;
        }
        switch ((Define.State.Item)aType)
        {
        case Define.State.Item.MachineGun:
        case Define.State.Item.ShotGun:
        case Define.State.Item.Laser:
        case Define.State.Item.Grenade:
        case Define.State.Item.Bomb:
            return true;

        default:
            return false;
        }
    }

    /// <summary>
    /// キャリアの当たり判定を切り替えます (指で動かしている間は切る).
    /// </summary>
    /// <param name="value">当たり判定を有効にするかどうか.</param>
    public void ColliderSwitch(bool value)
    {
        foreach (GameObject carrier in Carriers)
        {
            // The true argument includes inactive children, so hidden carriers are switched too
            // and match once they are shown.
            foreach (Collider2D carrierCollider in carrier.GetComponentsInChildren<Collider2D>(true))
            {
                carrierCollider.enabled = value;
            }
        }
    }
}
