/*
 * Enemy whose shoot hook fires three waves, 0.3 seconds apart, of a three-bullet fan, and whose
 * Update steers toward random points of formation 3 during WarmUp.
 */
using UnityEngine;
using System.Collections;

public class Enemy21 : MonsterScript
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
            for (int i = 0; i < 3; i++)
            {
                StartCoroutine(BossShot(i * 0.3f));
            }
        }
    }
    
    IEnumerator BossShot(float delay)
    {
        yield return new WaitForSeconds(delay);
        var v = _transform.position;
        // Each axis value is both the spawn offset and the sideways speed: bullets start 1.5 left,
        // in the centre and 1.5 right, and the outer two keep moving outward.
        float[] axis = { 1.5f, 0f, -1.5f };
        for (int i = 0; i < 3; ++i)
        {
            var fireObject = Common.LoadGameObject(Shoot.Ammo, v.x + axis[i], v.y, v.z, Quaternion.identity);
            var monsterFire = fireObject.GetComponent<MonsterFire2>();
            monsterFire.transform.parent = Common.GameCanvas.Container.Ammo.transform;
            monsterFire.MovX = axis[i];
            monsterFire.MovY = 7f;
            monsterFire.Attack = Status.Attack;
        }
        // One sound per wave, played after all three bullets are spawned.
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
