/*
 * Base for the fade components: Start waits Delay seconds and then calls FadeIn or FadeOut by
 * name, and each starts the subclass coroutine that steps _color's alpha. Subclasses seed _color
 * in Awake before Start runs.
 */
using UnityEngine;
using System.Collections;

public abstract class FaderBase : MonoBehaviour
{
	// Properties
    protected Color _color;
    public FaderBase.TypeKind Type = FaderBase.TypeKind.FadeIn;
	public bool SetAlphaAtStartup;
	public float Delay = 0f;
	public bool AutoDestory;

	// Methods
    protected abstract IEnumerator AlphaIncremental();
    protected abstract IEnumerator AlphaDecrement();
	
	// Methods
    protected virtual void Start()
    {
        switch (this.Type)
        {
            case FaderBase.TypeKind.FadeIn:
                // Invoke looks the method up by name, so the enum names FadeIn and FadeOut must
                // stay equal to the method names below.
                this.Invoke(FaderBase.TypeKind.FadeIn.ToString(), this.Delay);
                break;

            case FaderBase.TypeKind.FadeOut:
                this.Invoke(FaderBase.TypeKind.FadeOut.ToString(), this.Delay);
                break;
        }
    }

    protected void FadeOut()
    {
        StartCoroutine(AlphaDecrement());
    }

    protected void FadeIn()
    {
        StartCoroutine(AlphaIncremental());
    }

    public enum TypeKind
    {
        FadeIn,
        FadeOut
    }
}
