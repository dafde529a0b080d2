/*
 * Enemy that fires six waves, 0.3 seconds apart, each a pair of bouncing bullets spawned half a
 * unit either side and moving outward; during WarmUp it steers toward random points of formation
 * 3.
 */
using UnityEngine;
using System.Collections;

public class Enemy23 : MonsterScript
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
            for (int i = 0; i < 6; i++)
            {
                // Delays run from 0 to 1.5 seconds in 0.3 steps, so the whole burst spans one and
                // a half seconds.
                StartCoroutine(BossShot(i * 0.3f));
            }
        }
    }
    
    IEnumerator BossShot(float delay)
    {
        yield return new WaitForSeconds(delay);
        var v = _transform.position;
        var left           = Common.LoadGameObject(Shoot.Ammo, v.x - 0.5f, v.y, v.z, Quaternion.identity);
        MonsterFire2 leftFire = left.GetComponent<MonsterFire2>();
        leftFire.transform.parent = Common.GameCanvas.Container.Ammo.transform;
        // The small spawn offset of 0.5 and the larger sideways speed of -3 or 3 let the pair
        // start close together and then spread apart.
        leftFire.MovX = -3f;
        leftFire.MovY = 6f;
        leftFire.IsBounce = true;
        leftFire.Attack = Status.Attack;

        var right = Common.LoadGameObject(Shoot.Ammo, v.x + 0.5f, v.y, v.z, Quaternion.identity);
        MonsterFire2 rightFire = right.GetComponent<MonsterFire2>();
        rightFire.transform.parent = Common.GameCanvas.Container.Ammo.transform;
        rightFire.MovX = 3f;
        rightFire.MovY = 6f;
        rightFire.IsBounce = true;
        rightFire.Attack = Status.Attack;
        // One sound per wave, after both bullets exist.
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
