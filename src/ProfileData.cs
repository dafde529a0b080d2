/*
 * Plain pair of a display name and an image URL for a profile.
 */
using UnityEngine;

public struct ProfileData
{
	public string display_name;
	public string image_url;
}
