// Stand-in for Unity's Camera and Light: camera settings with real screen/world conversions for orthographic and perspective projection (nothing is drawn), and a light's values.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] internal bool m_Orthographic;
        [SerializeField] internal float m_OrthographicSize = 5f;
        [SerializeField] internal float m_FieldOfView = 60f;
        [SerializeField] internal float m_NearClipPlane = 0.3f;
        [SerializeField] internal float m_FarClipPlane = 1000f;
        [SerializeField] internal Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        [SerializeField] internal Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        [NonSerialized] float m_Aspect = -1f;

        // The first enabled camera tagged MainCamera, or else the first enabled camera at all.
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (Camera c in Engine.SceneObjects(typeof(Camera), false))
                {
                    if (c.CompareTag("MainCamera")) return c;
                    if (any == null) any = c;
                }
                return any;
            }
        }

        public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
        public float nearClipPlane { get => m_NearClipPlane; set => m_NearClipPlane = value; }
        public float farClipPlane { get => m_FarClipPlane; set => m_FarClipPlane = value; }
        public Color backgroundColor { get => m_BackgroundColor; set => m_BackgroundColor = value; }

        // The viewport part of the screen the camera draws to, 0..1 on each axis.
        public Rect rect { get => m_Rect; set => m_Rect = value; }

        public Rect pixelRect
        {
            get => new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height);
            set => m_Rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
        }

        // Width over height of pixelRect, unless a value was set.
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f) return m_Aspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set => m_Aspect = value;
        }

        // Half the height and half the width of the view, at the given distance in front of the camera.
        Vector2 HalfExtents(float distance)
        {
            float halfHeight = m_Orthographic ? m_OrthographicSize : distance * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        // Screen pixels (z = distance in front of the camera) to a world point.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float nx = p.width != 0f ? (position.x - p.x) / p.width * 2f - 1f : 0f;
            float ny = p.height != 0f ? (position.y - p.y) / p.height * 2f - 1f : 0f;
            Vector2 half = HalfExtents(position.z);
            Vector3 local = new Vector3(nx * half.x, ny * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        // A world point to screen pixels, with z the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtents(local.z);
            float nx = half.x != 0f ? local.x / half.x : 0f;
            float ny = half.y != 0f ? local.y / half.y : 0f;
            Rect p = pixelRect;
            return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, local.z);
        }
    }

    public class Light : Behaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        [SerializeField] internal float m_Intensity = 1f;
        [SerializeField] internal float m_ShadowStrength = 1f;

        public Color color { get => m_Color; set => m_Color = value; }
        public float intensity { get => m_Intensity; set => m_Intensity = value; }
        public float shadowStrength { get => m_ShadowStrength; set => m_ShadowStrength = value; }
    }
}
