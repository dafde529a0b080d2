/*
 * Plain record of a social-platform user: ids, display name, image URL and join time.
 */
using UnityEngine;

// Fivetalkのユーザーデータ
public struct FivetalkUserData 
{
	public string	user_id;
	public string	game_user_id;
	public string	display_name;
	public string	image_url;
	public int      joined_at;
}
