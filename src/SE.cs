/*
 * Game-scene SE indexes of the enemies' resist (hit but alive) and break (killed) sounds, per enemy
 * family: Enemy00 moves and stops, Enemy10 speeds up and kicks, Enemy2x fly in farms (formations).
 * Values are indexes into SoundManager's game list (Define.State.Sound).
 */
public enum SE
{
	MoveStop	= (int)Define.State.Sound.Monster0Resist,	// se_stg__eny_resist_0
	MoveBreak	= (int)Define.State.Sound.Monster0Break,	// se_stg__eny_break_0
	Speed		= (int)Define.State.Sound.Monster1Resist,	// se_stg__eny_resist_1
	MoveKick	= (int)Define.State.Sound.Monster1Break,	// se_stg__eny_break_1
	FarmResist	= (int)Define.State.Sound.Monster2Resist,	// se_stg__eny_resist_2
	FarmBreak	= (int)Define.State.Sound.Monster2Break,	// se_stg__eny_break_2
}
