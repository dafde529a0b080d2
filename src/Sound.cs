/*
 * Game-scene sound indexes used by the windows: SEKind into SoundManager's game SE list
 * (Define.State.Sound), BGMKind into its game BGM list.
 */
public class Sound
{
	public enum SEKind
	{
		SEBomb1			= (int)Define.State.Sound.GameOver,		// se_stg__gamepver (ゲームオーバー)
		SEpause1		= (int)Define.State.Sound.PoseBtn,		// se_stg__btn_pose (ポーズボタン)
		SEDecision3		= (int)Define.State.Sound.PoseMenuBtn,	// se_stg__btn_end (ポーズメニューの決定)
		SEUnitControl	= (int)Define.State.Sound.Btn_Back,		// se_menu__btn_1 (メニューへ戻る)
	}

	public enum BGMKind
	{
		BGMGame1 = 0,	// quasano_BGM_1
	}
}
