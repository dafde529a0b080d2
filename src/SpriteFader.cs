/*
 * Fades a SpriteRenderer's alpha in or out by 0.1 per step, waiting the frame time captured at the
 * start between steps, with FaderBase choosing direction and delay. The sprite's color seeds
 * _color so only alpha changes. SpriteFaderWithLimit overrides both coroutines to stop at another
 * alpha.
 */
using UnityEngine;
using System.Collections;

public class SpriteFader : FaderBase
{
    public SpriteRenderer Target;

    protected virtual void Awake()
    {
        if (this.Target != null)
        {
            // Copying the sprite's color keeps its RGB; only the alpha is rewritten later.
            this._color = this.Target.color;
            if (this.SetAlphaAtStartup)
            {
                this._color.a = (this.Type == TypeKind.FadeIn) ? 0f : 1f;
                this.Target.color = this._color;
            }
        }
        else
        {
            this.enabled = false;
        }
    }

    protected override IEnumerator AlphaIncremental()
    {
        var delay = Time.deltaTime;
        while (this._color.a < 1f)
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
        // The loop stops at the first value at or below 0, so a start of 0.35 ends at -0.05.
        while (this._color.a > 0f)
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
