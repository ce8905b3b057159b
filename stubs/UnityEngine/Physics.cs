// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Camera (plain projection math), Physics.Raycast against BoxColliders, LayerMask, colliders.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private bool m_orthographic;
        [SerializeField] private float m_orthographicSize = 5f;
        [SerializeField] private float m_fieldOfView = 60f;
        [SerializeField] private float m_nearClipPlane = 0.3f;
        [SerializeField] private float m_farClipPlane = 1000f;
        [SerializeField] private int m_cullingMask = -1;
        [SerializeField] private float m_depth;
        [SerializeField] private Rect m_rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (Camera cam in Engine.Cameras)
                {
                    if (cam.m_enabled && cam.m_gameObject.tag == "MainCamera" && cam.m_gameObject.activeInHierarchy)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        public bool orthographic
        {
            get { return m_orthographic; }
            set { m_orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_orthographicSize; }
            set { m_orthographicSize = value; }
        }

        public float nearClipPlane
        {
            get { return m_nearClipPlane; }
            set { m_nearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return m_farClipPlane; }
            set { m_farClipPlane = value; }
        }

        public int cullingMask
        {
            get { return m_cullingMask; }
            set { m_cullingMask = value; }
        }

        public float depth
        {
            get { return m_depth; }
            set { m_depth = value; }
        }

        /// <summary>The viewport, in parts of the screen.</summary>
        public Rect rect
        {
            get { return m_rect; }
            set { m_rect = value; }
        }

        private float aspect
        {
            get { return (Screen.width * m_rect.width) / (Screen.height * m_rect.height); }
        }

        // Half extents of the view at distance 1 (perspective) or at any distance (orthographic).
        private void HalfExtents(out float halfW, out float halfH)
        {
            halfH = m_orthographic ? m_orthographicSize : Mathf.Tan(m_fieldOfView * 0.5f * Mathf.Deg2Rad);
            halfW = halfH * aspect;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float scale = m_orthographic || local.z == 0f ? 1f : local.z;
            float nx = local.x / (halfW * scale);
            float ny = local.y / (halfH * scale);
            return new Vector3((m_rect.x + (nx + 1f) * 0.5f * m_rect.width) * Screen.width,
                (m_rect.y + (ny + 1f) * 0.5f * m_rect.height) * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float nx = (position.x / Screen.width - m_rect.x) / m_rect.width * 2f - 1f;
            float ny = (position.y / Screen.height - m_rect.y) / m_rect.height * 2f - 1f;
            float scale = m_orthographic ? 1f : position.z;
            Vector3 local = new Vector3(nx * halfW * scale, ny * halfH * scale, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, m_nearClipPlane));
            Vector3 dir;
            if (m_orthographic)
            {
                dir = transform.rotation * Vector3.forward;
            }
            else
            {
                dir = ScreenToWorldPoint(new Vector3(position.x, position.y, m_nearClipPlane + 1f)) - near;
            }
            return new Ray(near, dir);
        }
    }

    public struct LayerMask
    {
        private static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only Unity's built-in layer names are known here, so a name set up in a project's own
        /// layer settings gives -1, where Unity would give that layer's index.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_names, layerName);
        }
    }

    public enum CollisionFlags
    {
        None = 0,
    }

    public class Collider : Component
    {
        [SerializeField] internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_center = Vector3.zero;
        [SerializeField] private Vector3 m_size = Vector3.one;

        /// <summary>Distance along the local ray (origin o, direction d) to the box, or -1.</summary>
        internal float Intersect(Vector3 o, Vector3 d)
        {
            Vector3 min = m_center - m_size * 0.5f;
            Vector3 max = m_center + m_size * 0.5f;
            float tMin = 0f;
            float tMax = float.PositiveInfinity;
            for (int axis = 0; axis < 3; ++axis)
            {
                float oa = Axis(o, axis), da = Axis(d, axis);
                if (Mathf.Abs(da) < 1e-9f)
                {
                    if (oa < Axis(min, axis) || oa > Axis(max, axis))
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (Axis(min, axis) - oa) / da;
                float t2 = (Axis(max, axis) - oa) / da;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                tMin = Mathf.Max(tMin, t1);
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return -1f;
                }
            }
            return tMin;
        }

        private static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }

    public class CharacterController : Collider
    {
        [SerializeField] private Vector3 m_center = Vector3.zero;
        [SerializeField] private float m_radius = 0.5f;
        [SerializeField] private float m_height = 2f;

        public Vector3 center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public float radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        public float height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>Moves by motion; there is nothing to collide with here.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // Unity's Move stops at colliders and sets flags for contacts; here the position
            // always changes by the full motion.
            transform.position = transform.position + motion;
            return CollisionFlags.None;
        }
    }

    /// <summary>
    /// Unlike Unity's RaycastHit, this one has no public distance, normal or transform; the
    /// distance is only kept internally while the nearest hit is chosen.
    /// </summary>
    public struct RaycastHit
    {
        internal Collider m_collider;
        internal Vector3 m_point;
        internal float m_distance;

        public Collider collider
        {
            get { return m_collider; }
        }

        public Vector3 point
        {
            get { return m_point; }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Unity tests every collider type and skips colliders the ray starts inside; this stub
        /// tests only BoxColliders, and since the box test starts at distance 0, a box around the
        /// origin is hit at the origin itself.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            hitInfo.m_distance = float.PositiveInfinity;
            Vector3 dir = direction.normalized;
            foreach (GameObject root in Engine.Roots.ToArray())
            {
                Test(root, origin, dir, maxDistance, layerMask, ref hitInfo);
            }
            if (hitInfo.m_collider == null)
            {
                hitInfo.m_distance = 0f;
                return false;
            }
            return true;
        }

        private static void Test(GameObject go, Vector3 origin, Vector3 dir, float maxDistance, int layerMask, ref RaycastHit best)
        {
            if (!go.m_activeSelf || go.m_destroyed)
            {
                return;
            }
            if ((layerMask & (1 << go.layer)) != 0)
            {
                foreach (Component c in go.m_components)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box == null || !box.m_enabled || box.m_destroyed)
                    {
                        continue;
                    }
                    Transform t = go.transform;
                    Vector3 o = t.InverseTransformPoint(origin);
                    Vector3 d = t.InverseTransformPoint(origin + dir) - o;
                    float s = box.Intersect(o, d);
                    if (s < 0f)
                    {
                        continue;
                    }
                    Vector3 point = t.TransformPoint(o + d * s);
                    float distance = Vector3.Distance(origin, point);
                    if (distance <= maxDistance && distance < best.m_distance)
                    {
                        best.m_collider = box;
                        best.m_point = point;
                        best.m_distance = distance;
                    }
                }
            }
            foreach (Transform child in go.transform.m_children)
            {
                Test(child.m_gameObject, origin, dir, maxDistance, layerMask, ref best);
            }
        }
    }
}
