/*
 * Serializable entry for a received item: ids, quantity and date string.
 */
using UnityEngine;

[System.Serializable]
public struct ReceiveItemList
{
	public int	list_id;
	public int	id;
	public int	item_id;
	public int	number;
	public string	date_at;
}
