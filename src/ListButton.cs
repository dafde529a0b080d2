/*
 * Turns a mouse release over this object into a touch-up action. It plays a sound, then plays an
 * animation if one can be found, waits, and then invokes the OnTouchUp delegate. Update polls for
 * button-up every frame and starts TouchUpEditor. TouchUpEditor relies on GetHit, which combines a
 * viewport check, a downward 2D raycast and the optional rectangle from Limited, to decide whether
 * this object was under the pointer. OnClick is a second entry that runs TouchUp, which also
 * disables a BoxCollider. onTouchFlag blocks further releases once a touch-up fires, and only the
 * multitouch path clears it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ListButton : MonoBehaviour
{
	public delegate void OnTouchUpEvent();
	public OnTouchUpEvent OnTouchUp;
    public string animationName;
    public Animator touchUpAnimator;
    public bool isLimited;
    public Vector3 currentPosition;
    public float Left;
    public float Right;
    public float Top;
    public float Bottom;
    public string touchUpSound = "se_menu__btn_0";
    private float touchFlag = -1.0f;
    /// <summary>
    /// Set when TouchUpEditor fires a handler, and Update ignores releases while it is true. Only
    /// ReleaseKey clears it, and ReleaseKey runs only when multitouch is true, so otherwise the
    /// button reacts to a single touch-up.
    /// </summary>
    private bool onTouchFlag = false;
    public bool multitouch;

	void Update()
	{
        if (Input.GetMouseButtonUp(0) && !onTouchFlag)
        {
            StartCoroutine("TouchUpEditor");
        }
	}

	private void onDown()
	{
		Log.D("On Down");
	}

	private void onUp()
	{
		Log.D("On Up");
	}

	private void OnClick()
	{
        Log.D("OnClick");
        // Needs a handler, and when isLimited is set the pointer must also lie inside the
        // Left/Right/Bottom/Top rectangle.
        if ((OnTouchUp != null) && (this.Limited() == true))
        {
            StartCoroutine("TouchUp");
        }
	}
    
	private IEnumerator TouchUp()
	{
        // Only a 3D BoxCollider is looked up here, and nothing in this class turns it back on.
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
		PlayUpSound();
		// GameObject.Find searches the whole scene by name. When an object with this name plus
		// "__touch" exists, its Animator replaces the one assigned by the caller; otherwise the
		// assigned animator is kept.
		GameObject theTouchUpObject = GameObject.Find(this.gameObject.name + "__touch");
		if (theTouchUpObject != null)
		{
			touchUpAnimator = theTouchUpObject.GetComponent<Animator>();
		}
        if (touchUpAnimator != null)
        {
            touchUpAnimator.Play(animationName);
			// The half-second wait lets the animation play before the handler runs. Without an
			// animator, the handler runs in the same frame.
			yield return new WaitForSeconds(0.5f);
		}
		if (OnTouchUp != null)
		{
			OnTouchUp();
		}
		yield return new WaitForSeconds(0.0f);
	}
    
	private void PlayUpSound()
	{
		Common.Sound.playSE(touchUpSound, 0.0f, null);
	}

    private bool Limited()
    {
        bool retFlag = false;
        if (isLimited == true)
        {
            // Uses the camera named "Camera" under the grandparent if there is one, otherwise the
            // main camera. currentPosition is also stored as a side effect.
            if (transform.parent.parent.Find("Camera") != null)
            {
                currentPosition = transform.parent.parent.Find("Camera").camera.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            // The bounds are strict: with Left -6 and Right 6, x = 6 fails, but x = 5.9 passes.
            if (currentPosition.x > Left && currentPosition.x < Right && currentPosition.y > Bottom && currentPosition.y < Top)
            {
                retFlag = true;
            }
        }
        else
        {
            retFlag = true;
        }
		return retFlag;
    }

    private bool GetHit()
    {
		Rect rect;
		Vector3 CameraPos;
        if (transform.parent.parent.Find("Camera") != null)
	    {
		    currentPosition = transform.parent.parent.Find("Camera").camera.ScreenToWorldPoint(Input.mousePosition);
		    CameraPos = transform.parent.parent.Find("Camera").camera.ScreenToViewportPoint(Input.mousePosition);
		    rect = transform.parent.parent.Find("Camera").camera.rect;
	    }
	    else
	    {
		    currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		    CameraPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            rect = Camera.main.rect;
		}
		// Rejects pointers outside the camera's viewport, which runs from 0 to 1 on each axis.
		if (CameraPos.x < 0.0f || CameraPos.x > 1.0f || CameraPos.y < 0.0f || CameraPos.y > 1.0f)
		{
            return false;
		}
        // The first 2D collider along a ray pointing down from the pointer's world point must
        // belong to this very object. A collider on another object blocks the hit.
        RaycastHit2D hit = Physics2D.Raycast(currentPosition,-Vector2.up);
        if (hit.collider != null)
        {
            if (Limited() == true)
            {
                if (hit.collider.gameObject == gameObject)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private IEnumerator TouchUpEditor()
    {
        if (GetHit() == true)
        {
            if (OnTouchUp != null)
            {
                // Set before the yields, so releases during the animation wait are ignored.
                onTouchFlag = true;
                PlayUpSound();
                GameObject theTouchUpObject = GameObject.Find(this.gameObject.name + "__touch");
                if (theTouchUpObject != null)
                {
                    touchUpAnimator = theTouchUpObject.GetComponent<Animator>();
                }
                if (touchUpAnimator != null)
                {
                    touchUpAnimator.Play(animationName);
                    yield return new WaitForSeconds(0.5f);
                }
                OnTouchUp();
                yield return new WaitForSeconds(0.0f);
				if(multitouch)
				{
					// ReleaseKey clears onTouchFlag one frame later.
					StartCoroutine("ReleaseKey");
				}
            }
        }
    }

    private IEnumerator ReleaseKey()
    {
        yield return null;
        onTouchFlag = false;
    }

}
