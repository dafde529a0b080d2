/*
 * Fades a CanvasGroup's alpha in or out by 0.1 per step, started after Delay by FaderBase, and at
 * the end can turn on raycast blocking and interaction or destroy its own object. The alpha is
 * kept in the inherited _color and copied to Target.alpha after each step. Cancel sets a flag that
 * Start and both coroutines check, snapping alpha to its end value and running the completion
 * actions at once.
 */
using UnityEngine;
using System.Collections;

public class CanvasGroupFader : FaderBase
{
	/// <summary>
	/// Once set by Cancel it is never cleared, so Start skips the fade for the rest of this
	/// component's life.
	/// </summary>
	private bool _cancel = false;
	public bool InteractableForComplete = false;
	public bool BlockRaycastOnForComplete = false;
    public CanvasGroup Target;

    /// <summary>
    /// Reads and writes only the stored _color.a, not Target.alpha, which changes on the next
    /// coroutine step.
    /// </summary>
    public float Alpha
    {
        get { return this._color.a; }
        set { this._color.a = value; }
    }

    protected virtual void Awake()
    {
        if (this.Target != null)
        {
            // A CanvasGroup has only an alpha, so _color is plain white and only its a component
            // matters.
            this._color = Color.white;
            if (this.SetAlphaAtStartup)
            {
                // The fade starts from the opposite end: alpha 0 for FadeIn, 1 for FadeOut.
                this._color.a = (this.Type == TypeKind.FadeIn) ? 0f : 1f;
                this.Target.alpha = this._color.a;
            }
        }
        else
        {
            // A disabled component does not get Start from Unity, so no fade is scheduled without
            // a Target.
            this.enabled = false;
        }
    }

    protected override void Start()
    {
		if(!_cancel)
			base.Start();
		else
			Complete();
    }

    protected override IEnumerator AlphaIncremental()
    {
		if(!_cancel){
        // The wait per step is the frame time when the coroutine began, so from 0 the fade takes
        // about ten such waits.
        var delay = Time.deltaTime;
        while (this._color.a < 1f)
        {
            yield return new WaitForSeconds(delay);
			if(!_cancel){
            	this._color.a += 0.1f;
            	this.Target.alpha = this._color.a;
			}else{
				// When cancelled mid-fade, alpha jumps to 1, which ends the loop; Complete is then
				// skipped below because Cancel has already run it.
				this._color.a = 1f;
            	this.Target.alpha = this._color.a;
			}
        }
        if(!_cancel)
			this.Complete();
		}
    }

    protected override IEnumerator AlphaDecrement()
    {
		if(!_cancel){
        var delay = Time.deltaTime;
        while (this._color.a > 0f)
        {
            yield return new WaitForSeconds(delay);
			if(!_cancel){
            	this._color.a -= 0.1f;
            	this.Target.alpha = this._color.a;
			}
			else
			{
				this._color.a = 0f;
            	this.Target.alpha = this._color.a;
			}
        }
        if(!_cancel)
			this.Complete();
		}
    }

    private void Complete()
    {
        if (BlockRaycastOnForComplete)
        {
            Target.blocksRaycasts = true;
        }
        if (InteractableForComplete)
        {
            Target.interactable = true;
        }
        if (this.AutoDestory)
        {
            Object.Destroy(this.gameObject);
        }
    }
	
	/// <summary>
	/// Always forces full opacity, whatever Type is, then runs the completion actions.
	/// </summary>
	public void Cancel()
	{
		_cancel = true;
		if(this.Target != null)
		{
			this.Target.alpha = 1f;
		}
		
		Complete();
	}
}
