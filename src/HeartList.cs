/*
 * Serializable entry for one heart exchange between a player and a friend; list_kind marks it as a
 * request or a present.
 */
using UnityEngine;

[System.Serializable]
public struct HeartList
{
	public ListKind	list_kind;
	public int		id;
	public string	game_user_id;
	public string	friend_game_user_id;
	public string	url_parameter;
	public string	image_url;
	public string	friend_at;
	public string	friend_date;
	public int		request_flag;
	public int		received;
	public string	update_at;
	public int		from_req_id;
	public int		was_present;
}
