// Stand-in for Unity's physics queries and camera: axis-aligned box colliders, raycasts by layer
// mask, trigger overlaps computed every frame, and a perspective camera's projections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Boxes are tested against each other and against rays as world-axis-aligned extents around a
    /// rotated center. UpdateTriggers compares this frame's trigger overlaps with last frame's set
    /// to send enter, stay and exit messages.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public struct LayerMask
    {
        internal static Dictionary<string, int> s_layers = new Dictionary<string, int> { { "Default", 0 } };
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        /// <summary>
        /// Only "Default" is registered here, so Unity's other built-in layer names give -1 unless
        /// SetLayerName adds them.
        /// </summary>
        public static int NameToLayer(string name) { int l; return s_layers.TryGetValue(name, out l) ? l : -1; }
        /// <summary>The stand-in's own: the host names its layers, as the project settings do in Unity.</summary>
        public static void SetLayerName(int layer, string name) { s_layers[name] = layer; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 Center { get { return transform.position; } }
        internal virtual Vector3 Extents { get { return Vector3.zero; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center { get { return transform.position + transform.rotation * center; } }
        internal override Vector3 Extents { get { return size / 2; } }
    }

    public static class Physics
    {
        private static HashSet<Tuple<Collider, Collider>> s_overlaps = new HashSet<Tuple<Collider, Collider>>();

        private static IEnumerable<Collider> Live() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled); }

        /// <summary>
        /// Extents ignore rotation and scale, so a rotated box stays axis-aligned, unlike Unity's
        /// oriented BoxCollider.
        /// </summary>
        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center, e = a.Extents + b.Extents;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
        }

        /// <summary>
        /// Unity needs a Rigidbody on one side of the pair and messages both objects; this stub
        /// needs no Rigidbody and messages only the trigger's object.
        /// </summary>
        internal static void UpdateTriggers()
        {
            Collider[] live = Live().ToArray();
            var now = new HashSet<Tuple<Collider, Collider>>();
            // A trigger whose scripts have not started yet (a level loaded this frame) waits a frame.
            foreach (Collider t in live.Where(c => c.isTrigger && !c.gameObject.m_components.Any(m => m is MonoBehaviour && ((MonoBehaviour)m).enabled && !m.m_started)))
                foreach (Collider o in live)
                    if (!o.isTrigger && o.gameObject != t.gameObject && Overlap(t, o)) now.Add(Tuple.Create(t, o));
            foreach (var p in now.ToArray())
                if (p.Item1) p.Item1.gameObject.SendMessage(s_overlaps.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p.Item2, SendMessageOptions.DontRequireReceiver);
            foreach (var p in s_overlaps)
                if (!now.Contains(p) && p.Item1 && p.Item2 && p.Item1.enabled && p.Item1.gameObject.activeInHierarchy)
                    p.Item1.gameObject.SendMessage("OnTriggerExit", p.Item2, SendMessageOptions.DontRequireReceiver);
            s_overlaps = now;
        }

        private static bool Intersect(Collider c, Ray ray, out float distance)
        {
            distance = 0;
            Vector3 min = c.Center - c.Extents, max = c.Center + c.Extents;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            distance = tmin;
            return tmax >= tmin && tmin >= 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Live())
            {
                float d;
                if (((1 << c.gameObject.layer) & layerMask) != 0 && Intersect(c, ray, out d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
            }
            // Hits come back sorted nearest first, while Unity leaves RaycastAll's order
            // undefined.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }
        private float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3(0.5f + l.x / (z * TanHalf * aspect) / 2, 0.5f + l.y / (z * TanHalf) / 2, l.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }

        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 d = new Vector3((v.x * 2 - 1) * TanHalf * aspect, (v.y * 2 - 1) * TanHalf, 1);
            return new Ray(transform.position, transform.rotation * d);
        }

        /// <summary>
        /// The ray starts at the camera position, whereas Unity's starts on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(new Vector3(s.x / Screen.width, s.y / Screen.height, 0)); }
    }
}
