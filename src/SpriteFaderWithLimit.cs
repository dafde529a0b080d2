/*
 * SpriteFader whose fades stop at Limit instead of full or zero alpha; Start clamps Limit to 0..1
 * before FaderBase schedules the fade.
 */
using UnityEngine;
using System.Collections;

public class SpriteFaderWithLimit : SpriteFader
{
    public float Limit;

    protected override void Start()
    {
        // A Limit of 1.5 becomes 1 and -0.2 becomes 0.
        this.Limit = Mathf.Clamp(this.Limit, 0f, 1f);
        base.Start();
    }

    protected override IEnumerator AlphaIncremental()
    {
        var delay = Time.deltaTime;
        // Stops at the first value at or above Limit: from 0 with Limit 0.25 it stops at about
        // 0.3.
        while (this._color.a < this.Limit)
        {
            yield return new WaitForSeconds(delay);
            this._color.a += 0.1f;
            this.Target.color = this._color;
        }
        if (this.AutoDestory)
        {
            Object.Destroy(this.gameObject);
        }
    }

    protected override IEnumerator AlphaDecrement()
    {
        var delay = Time.deltaTime;
        // From 1 with Limit 0.25 the steps run 0.9, 0.8 and so on, stopping at about 0.2.
        while (this._color.a > this.Limit)
        {
            yield return new WaitForSeconds(delay);
            this._color.a -= 0.1f;
            this.Target.color = this._color;
        }
        if (this.AutoDestory)
        {
            Object.Destroy(this.gameObject);
        }
    }
}
