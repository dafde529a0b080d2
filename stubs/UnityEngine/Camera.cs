// Stand-in for Unity's Camera: orthographic mapping between screen pixels (0..Screen.width, 0..Screen.height, origin bottom left),
// viewport (0..1 inside the camera's rect) and world units around the camera's position (and rotation).
// Camera.main is the active, enabled camera tagged "MainCamera", else the first active, enabled camera.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 9.6f;
        [SerializeField] private Rect m_Rect = new Rect(0, 0, 1, 1);

        /// <summary>Kept as state; the mapping is always orthographic (no perspective projection here).</summary>
        public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
        /// <summary>Half the view height in world units.</summary>
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        /// <summary>Viewport rect on the screen, 0..1.</summary>
        public Rect rect { get => m_Rect; set => m_Rect = value; }

        public Rect pixelRect
        {
            get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
        }

        public float aspect
        {
            get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
        }

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in s_Cameras)
                {
                    if (c == null || !c.isActiveAndEnabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        /// <summary>z of the result is the camera's z plus position.z (distance in front of the camera).</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH = m_OrthographicSize, halfW = halfH * aspect;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            float halfH = m_OrthographicSize, halfW = halfH * aspect;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        internal override void OnEngineAdded()
        {
            base.OnEngineAdded();
            if (!s_Cameras.Contains(this)) s_Cameras.Add(this);
        }

        internal override void OnEngineRemoved()
        {
            s_Cameras.Remove(this);
            base.OnEngineRemoved();
        }
    }
}
