// Stand-in for Unity's Camera: its projection settings and the mapping between world, viewport
// and screen points (a plain perspective or orthographic projection onto the screen, or onto its
// target texture); nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private bool m_Orthographic;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private float m_FarClipPlane = 1000f;
        [SerializeField] private RenderTexture m_TargetTexture;
        private float _aspect = -1f;

        // The first enabled camera tagged MainCamera in the loaded scenes, else any enabled camera.
        public static Camera main
        {
            get
            {
                Camera[] cameras = allCameras;
                // Falling back to any enabled camera happens only in this stub. Unity gives null
                // when no enabled camera has the MainCamera tag.
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var result = new List<Camera>();
                foreach (GameObject go in Engine.AllGameObjects())
                {
                    foreach (Camera c in go.GetComponents<Camera>())
                    {
                        if (c.isActiveAndEnabled)
                        {
                            result.Add(c);
                        }
                    }
                }
                return result.ToArray();
            }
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

        /// <summary>
        /// This stub does not apply the camera's viewport rect. Unity scales pixelWidth and
        /// pixelHeight by that rect, so there a camera that draws on only part of the screen
        /// reports fewer pixels.
        /// </summary>
        public int pixelWidth
        {
            get { return m_TargetTexture != null ? m_TargetTexture.width : Screen.width; }
        }

        public int pixelHeight
        {
            get { return m_TargetTexture != null ? m_TargetTexture.height : Screen.height; }
        }

        // Width over height of what the camera draws on, unless set.
        public float aspect
        {
            get { return _aspect > 0f ? _aspect : pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
            set { _aspect = value; }
        }

        // Half the view's height at distance 1 (perspective) or its half height (orthographic).
        private float HalfHeight(float distance)
        {
            if (m_Orthographic)
            {
                return m_OrthographicSize;
            }
            return distance * (float)System.Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeight(v.z);
            if (halfHeight == 0f)
            {
                return new Vector3(0.5f, 0.5f, v.z);
            }
            float halfWidth = halfHeight * aspect;
            return new Vector3(0.5f + 0.5f * v.x / halfWidth, 0.5f + 0.5f * v.y / halfHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            float halfWidth = halfHeight * aspect;
            var v = new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 vp = WorldToViewportPoint(position);
            return new Vector3(vp.x * pixelWidth, vp.y * pixelHeight, vp.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = pixelWidth;
            float h = pixelHeight;
            return ViewportToWorldPoint(new Vector3(w == 0f ? 0f : position.x / w, h == 0f ? 0f : position.y / h, position.z));
        }
    }
}
