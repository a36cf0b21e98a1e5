// Stand-in for UnityEngine.Camera (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A view of the scene onto a part of the screen (rect, in viewport units). It looks along its
    /// transform's forward axis; its scale is ignored, as in Unity. The screen is Screen.width by
    /// Screen.height pixels with (0, 0) at the bottom left. Nothing is drawn.
    /// </summary>
    public class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();
        private static readonly object s_Lock = new object();

        private bool m_Orthographic;
        private float m_OrthographicSize = 5f;
        private float m_FieldOfView = 60f;
        private float m_NearClipPlane = 0.3f;
        private float m_FarClipPlane = 1000f;
        private float m_Depth;
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        private int m_CullingMask = -1;
        private Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;

        public Camera()
        {
            lock (s_Lock) s_Cameras.Add(this);
        }

        private static List<Camera> Live()
        {
            List<Camera> result = new List<Camera>();
            lock (s_Lock)
            {
                s_Cameras.RemoveAll(c => ReferenceEquals(c, null) || c == null);
                foreach (Camera c in s_Cameras)
                {
                    if (c.isActiveAndEnabled) result.Add(c);
                }
            }
            return result;
        }

        /// <summary>The first enabled camera tagged "MainCamera", else null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Live())
                {
                    if (c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>The enabled cameras, lowest depth first.</summary>
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> live = Live();
                Camera[] cameras = live.ToArray();
                int[] order = new int[cameras.Length];
                for (int i = 0; i < order.Length; i++) order[i] = i;
                Array.Sort(order, (a, b) =>
                {
                    int d = cameras[a].depth.CompareTo(cameras[b].depth);
                    return d != 0 ? d : a.CompareTo(b);
                });
                Camera[] sorted = new Camera[cameras.Length];
                for (int i = 0; i < order.Length; i++) sorted[i] = cameras[order[i]];
                return sorted;
            }
        }

        public static int allCamerasCount { get { return Live().Count; } }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float nearClipPlane
        {
            get { return m_NearClipPlane; }
            set { m_NearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
            set { m_FarClipPlane = value; }
        }

        public float depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        /// <summary>Where on the screen the camera draws, in viewport units (0..1).</summary>
        public Rect rect
        {
            get { return m_Rect; }
            set
            {
                float xMin = Mathf.Clamp01(value.xMin), yMin = Mathf.Clamp01(value.yMin);
                float xMax = Mathf.Clamp01(value.xMax), yMax = Mathf.Clamp01(value.yMax);
                m_Rect = Rect.MinMaxRect(xMin, yMin, Math.Max(xMin, xMax), Math.Max(yMin, yMax));
            }
        }

        /// <summary>Where on the screen the camera draws, in pixels.</summary>
        public Rect pixelRect
        {
            get
            {
                float w = Screen.width, h = Screen.height;
                return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h);
            }
            set
            {
                float w = Screen.width, h = Screen.height;
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }

        public int pixelHeight { get { return (int)pixelRect.height; } }

        public float aspect
        {
            get
            {
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
        }

        public int cullingMask
        {
            get { return m_CullingMask; }
            set { m_CullingMask = value; }
        }

        public Color backgroundColor
        {
            get { return m_BackgroundColor; }
            set { m_BackgroundColor = value; }
        }

        /// <summary>What the camera clears before it draws; nothing is drawn here.</summary>
        public CameraClearFlags clearFlags
        {
            get { return m_ClearFlags; }
            set { m_ClearFlags = value; }
        }

        // World space to camera space: x right, y up, z forward (distance in front of the camera).
        private Matrix4x4 WorldToCamera
        {
            get { return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
        }

        private Matrix4x4 CameraToWorld
        {
            get { return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one); }
        }

        private float TanHalfFov
        {
            get { return (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad * 0.5f); }
        }

        /// <summary>A world point in viewport units; z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = WorldToCamera.MultiplyPoint3x4(position);
            float halfHeight = m_Orthographic ? m_OrthographicSize : p.z * TanHalfFov;
            float halfWidth = halfHeight * aspect;
            float vx = halfWidth != 0f ? p.x / halfWidth * 0.5f + 0.5f : 0.5f;
            float vy = halfHeight != 0f ? p.y / halfHeight * 0.5f + 0.5f : 0.5f;
            return new Vector3(vx, vy, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z;
            float halfHeight = m_Orthographic ? m_OrthographicSize : z * TanHalfFov;
            float halfWidth = halfHeight * aspect;
            Vector3 p = new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, z);
            return CameraToWorld.MultiplyPoint3x4(p);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float vx = p.width != 0f ? (position.x - p.x) / p.width : 0f;
            float vy = p.height != 0f ? (position.y - p.y) / p.height : 0f;
            return new Vector3(vx, vy, position.z);
        }

        /// <summary>A world point in screen pixels; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        /// <summary>The world point at screen pixel (x, y) and distance z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        /// <summary>The ray from the near plane through a viewport point.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
            Vector3 direction = m_Orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        /// <summary>The ray from the near plane through a screen pixel.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }
}
