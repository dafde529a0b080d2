/*
 * Overrides the resist and break hooks of MonsterScript so this enemy plays the Speed and MoveKick
 * sounds.
 */
using UnityEngine;

public class Enemy10 : MonsterScript
{
    protected override void PlayResist()
    {
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)SE.Speed), 0f);
    }

    protected override void PlayBreak()
    {
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)SE.MoveKick), 0f);
    }
}
