/*
 * Sprite button of the menu screens. It takes touches the way ListButton does: a press and a
 * release of the mouse (finger) at its own position, found with its own Physics2D.Raycast from the
 * main camera. On the release it plays touchUpSound, runs animationName on the object
 * "<name>__touch" when that object exists, and then calls OnTouchUp.
 * A button answers once; multitouch buttons are released again after each touch (ReleaseKey).
 */
using UnityEngine;
using System.Collections;

public class CustomButton : MonoBehaviour
{
    public delegate void OnTouchUpEvent();
    public OnTouchUpEvent OnTouchUp;
    public string animationName;
    public string touchUpSound = "se_menu__btn_0";
    public bool multitouch;

    // 一度タッチされたら true (multitouch なら ReleaseKey で戻す)
    private bool onTouchFlag = false;
    // このボタンの上で押されたか
    private bool pressed = false;

    void Update()
    {
        if (onTouchFlag)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            pressed = GetHit();
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (pressed && GetHit())
            {
                StartCoroutine("TouchUp");
            }
            pressed = false;
        }
    }

    private IEnumerator TouchUp()
    {
        if (OnTouchUp == null)
        {
            yield break;
        }
        onTouchFlag = true;
        PlayUpSound();
        Animator touchUpAnimator = null;
        GameObject theTouchUpObject = GameObject.Find(gameObject.name + "__touch");
        if (theTouchUpObject != null)
        {
            touchUpAnimator = theTouchUpObject.GetComponent<Animator>();
        }
        if (touchUpAnimator != null && !string.IsNullOrEmpty(animationName))
        {
            touchUpAnimator.Play(animationName);
            yield return new WaitForSeconds(0.5f);
        }
        OnTouchUp();
        if (multitouch)
        {
            StartCoroutine("ReleaseKey");
        }
    }

    // 次のフレームから再びタッチを受け付ける
    private IEnumerator ReleaseKey()
    {
        yield return null;
        onTouchFlag = false;
    }

    private void PlayUpSound()
    {
        Common.Sound.playSE(touchUpSound, 0.0f, null);
    }

    private bool GetHit()
    {
        Camera mainCamera = Camera.main;
        if (mainCamera == null)
        {
            return false;
        }
        Vector3 viewportPos = mainCamera.ScreenToViewportPoint(Input.mousePosition);
        if (viewportPos.x < 0.0f || viewportPos.x > 1.0f || viewportPos.y < 0.0f || viewportPos.y > 1.0f)
        {
            return false;
        }
        Vector3 currentPosition = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(currentPosition, -Vector2.up);
        return hit.collider != null && hit.collider.gameObject == gameObject;
    }
}
