/*
 * Overrides the resist and break hooks of MonsterScript so this enemy plays the MoveStop and
 * MoveBreak sounds.
 */
using UnityEngine;

public class Enemy00 : MonsterScript
{
    protected override void PlayResist()
    {
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)SE.MoveStop), 0f);
    }

    protected override void PlayBreak()
    {
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)SE.MoveBreak), 0f);
    }
}
