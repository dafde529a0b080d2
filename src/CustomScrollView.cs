/*
 * Drag scrolling of a menu list (ranking, hearts, invitations, message box). It sits on the
 * object that holds the list container (the container's parent) and moves the container up and
 * down with the finger (mouse). The items hang downwards from the container, so moving the
 * container up shows the lower items.
 * The container's localPosition.y stays between recLowerBound (first item at the top) and
 * maxLowerBound (last item shown). Dragged past either end, the list follows at half speed and
 * glides back when the finger leaves: at the top to the world height recUpperBound, at the end to
 * maxLowerBound. With isLimited only a press inside Left/Right/Top/Bottom (world units) drags.
 * The touch is read through the list's own camera, a child "Camera" of this object, as ListButton
 * does for the items, or through the main camera when there is none.
 */
using UnityEngine;

public class CustomScrollView : MonoBehaviour
{
    public bool isLimited;
    public float Left;
    public float Right;
    public float Top;
    public float Bottom;
    // コンテナの localPosition.y の上限 (リストの末尾が見える位置)
    public float maxLowerBound;
    // 先頭まで戻すときのコンテナの world y
    public float recUpperBound;
    // コンテナの localPosition.y の下限 (リストの先頭が見える位置)
    public float recLowerBound;

    private const float ReturnSpeed = 10.0f;
    private const float Tolerance = 0.001f;

    private GameObject container;
    private bool dragging = false;
    private float lastTouchY;

    /// <summary>
    /// スクロールさせるコンテナを設定する. 今の位置をリストの先頭として記録する.
    /// </summary>
    public void SetContainer(GameObject aContainer)
    {
        container = aContainer;
        recUpperBound = container.transform.position.y;
        recLowerBound = container.transform.localPosition.y;
    }

    void Update()
    {
        if (container == null)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 touch = GetTouchPosition();
            dragging = InArea(touch);
            lastTouchY = touch.y;
        }
        else if (dragging && Input.GetMouseButton(0))
        {
            float touchY = GetTouchPosition().y;
            Scroll(touchY - lastTouchY);
            lastTouchY = touchY;
        }

        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
        }

        if (!dragging)
        {
            ReturnIntoBounds();
        }
    }

    private void Scroll(float deltaY)
    {
        float localY = container.transform.localPosition.y;
        if (localY < recLowerBound - Tolerance || localY > UpperLimit() + Tolerance)
        {
            // 範囲外は半分しか動かない
            deltaY *= 0.5f;
        }
        Vector3 pos = container.transform.position;
        pos.y += deltaY;
        container.transform.position = pos;
    }

    private void ReturnIntoBounds()
    {
        float step = Mathf.Min(1.0f, Time.deltaTime * ReturnSpeed);
        Vector3 local = container.transform.localPosition;
        if (local.y < recLowerBound - Tolerance)
        {
            Vector3 pos = container.transform.position;
            pos.y = Mathf.Lerp(pos.y, recUpperBound, step);
            if (Mathf.Abs(pos.y - recUpperBound) < 0.01f)
            {
                pos.y = recUpperBound;
            }
            container.transform.position = pos;
        }
        else if (local.y > UpperLimit() + Tolerance)
        {
            float upper = UpperLimit();
            local.y = Mathf.Lerp(local.y, upper, step);
            if (Mathf.Abs(local.y - upper) < 0.01f)
            {
                local.y = upper;
            }
            container.transform.localPosition = local;
        }
    }

    // 項目が少なくて maxLowerBound が先頭より上にないときはスクロールしない
    private float UpperLimit()
    {
        return Mathf.Max(recLowerBound, maxLowerBound);
    }

    private bool InArea(Vector3 touch)
    {
        if (isLimited == false)
        {
            return true;
        }
        return touch.x > Left && touch.x < Right && touch.y > Bottom && touch.y < Top;
    }

    private Vector3 GetTouchPosition()
    {
        Camera listCamera = null;
        Transform cameraTransform = transform.Find("Camera");
        if (cameraTransform != null)
        {
            listCamera = cameraTransform.GetComponent<Camera>();
        }
        if (listCamera == null)
        {
            listCamera = Camera.main;
        }
        return listCamera.ScreenToWorldPoint(Input.mousePosition);
    }
}
