/*
 * Serializable weekly score entry for a player, joined with that player's social-platform profile
 * fields.
 */
using UnityEngine;

[System.Serializable]
public struct PersonalData 
{
	public int	id;
	public string game_user_id;
	public int  week_id;
	public int	score;
	public string updated_at;
	
	public string five_talk_user_id;
	public string five_talk_display_name;
	public string five_talk_image_url;
}
