// Stand-in for the Unity engine: physics. There is no simulation, only what the game asks of it:
// a raycast against the box colliders of the active objects in the loaded scenes, which finds the
// nearest box the ray enters (a touch on the battle field finds the grid or unit under it), as
// Unity's does: a box the ray starts inside is not hit, and the default mask leaves out the layer
// "Ignore Raycast".
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // The distance along the ray to where it enters this box (in the box's own space, scaled
        // and turned with its object), or -1 when it misses or starts inside.
        internal float Enter(Ray ray)
        {
            var t = transform;
            Vector3 lo = t.InverseTransformPoint(ray.origin), le = t.InverseTransformPoint(ray.origin + ray.direction) - lo;
            float[] o = { lo.x, lo.y, lo.z }, e = { le.x, le.y, le.z }, c = { center.x, center.y, center.z }, s = { size.x, size.y, size.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float min = c[i] - s[i] / 2, max = c[i] + s[i] / 2;
                if (Mathf.Abs(e[i]) < 1e-9f) { if (o[i] < min || o[i] > max) return -1; continue; }
                float a = (min - o[i]) / e[i], b = (max - o[i]) / e[i];
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
            }
            // e is one world unit along the ray, so the parameter is the world distance.
            return near <= far && near > 0 ? near : -1;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal float m_Distance;
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get { return m_Point; } }
        public float distance { get { return m_Distance; } }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (var go in PlayerLoop.LiveObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<BoxCollider>())
                {
                    if (!c.enabled) continue;
                    float d = c.Enter(ray);
                    if (d >= 0 && d <= maxDistance && d < best) { best = d; hitInfo = new RaycastHit { m_Collider = c, m_Point = ray.GetPoint(d), m_Distance = d }; }
                }
            }
            return hitInfo.m_Collider != null;
        }
    }
}
