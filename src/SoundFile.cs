/*
 * Menu-scene SE index for SoundManager.GetSoundFileName, given as an int constant so callers pass
 * it without a cast. Values follow the menu list in SoundManager (Define.UI.Sound order).
 */
public static class SoundFile
{
	/// <summary>
	/// 決定音 (se_menu__btn_0).
	/// </summary>
	public const int SE_DECIDE = (int)Define.UI.Sound.PressNormal;
}
