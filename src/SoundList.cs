/*
 * Menu-scene SE index for SoundManager.GetSoundFileName, numbered from 1 (BUTTON1 is the first
 * button sound), given as an int constant so callers pass it without a cast.
 */
public static class SoundList
{
	/// <summary>
	/// 2番目のボタン音、戻る (se_menu__btn_1).
	/// </summary>
	public const int BUTTON2 = (int)Define.UI.Sound.BackNormal;
}
