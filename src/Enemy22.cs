/*
 * Enemy that fires four waves, 0.3 seconds apart, each made of a straight centre bullet and a
 * bouncing bullet that drifts to one side; during WarmUp it steers toward random points of
 * formation 3.
 */
using UnityEngine;
using System.Collections;

public class Enemy22 : MonsterScript
{
    protected override void PlayResist()
    {
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)SE.FarmResist), 0f);
    }
    
    protected override void PlayBreak()
    {
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)SE.FarmBreak), 0f);
    }
    
    protected override void ShootAnimation()
    {
        if (GameStateScript.State == GameStateScript.StateKind.GamePlay || GameStateScript.IsSlow())
        {
            float[] ary = { 3f, -3f };
            // The side is drawn once per burst (the integer Range excludes 2, giving index 0 or
            // 1), so all four waves bounce the same way, either +3 or -3.
            int axis = UnityEngine.Random.Range(0, 2);
            for (int i = 0; i < 4; i++)
            {
                StartCoroutine(BossShot(i * 0.3f, ary[axis]));
                
            }
        }
    }
    
    IEnumerator BossShot(float delay, float axis)
    {
        yield return new WaitForSeconds(delay);
        var v = _transform.position;
        var center           = Common.LoadGameObject(Shoot.Ammo, v.x, v.y, v.z, Quaternion.identity);
        MonsterFire2 centerFire = center.GetComponent<MonsterFire2>();
        centerFire.transform.parent = Common.GameCanvas.Container.Ammo.transform;
        centerFire.MovX = 0;
        centerFire.MovY = 6f;
        centerFire.Attack = Status.Attack;
        
        var fireObject       = Common.LoadGameObject(Shoot.Ammo, v.x + axis, v.y, v.z, Quaternion.identity);
        MonsterFire2 monsterFire = fireObject.GetComponent<MonsterFire2>();
        monsterFire.transform.parent = Common.GameCanvas.Container.Ammo.transform;
        // axis serves as both the spawn offset and the sideways speed, so the bullet starts 3
        // units to one side and keeps moving that way.
        monsterFire.MovX = axis;
        monsterFire.MovY = 6f;
        monsterFire.IsBounce = true;
        monsterFire.Attack = Status.Attack;
        Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Shoot.Type), 0f);
    }

    protected override void Update()
    {
        if (_end || !GameStateScript.IsPlay()) return;
        switch (Control.State)
        {
            case StateKind.WarmUp:
            {
                // Speed grows by Acceleration each frame until it reaches MaxSpeed and may
                // overshoot it by less than one step.
                if (Control.Speed < Control.MaxSpeed)
                {
                    Control.Speed += Control.Acceleration;
                }
                if (Control.Target != null)
                {
                    // Squared distance with z ignored, so 0.1 means about 0.32 units.
                    Control.Distance = Vector2.SqrMagnitude(Control.Target.transform.position - _transform.position);
                    if (Control.Distance > 0.1f)
                    {
                        Control.Angle = GetAngle(Control.Target);
                        SetRotate(Control.Angle, Control.Speed);
                    }
                    else
                    {
                        // On arrival a new target is drawn from indices 0 to 4 of Model[3], which
                        // therefore needs at least five positions.
                        Control.Target = Unit.Formation.Model[3].Position[UnityEngine.Random.Range(0, 5)];
                    }
                }
            }
                break;
        }
    }
}
