// Stand-in for the Unity engine: physics. There is no simulation: a raycast finds the nearest box
// collider (enabled, on an active object, on a layer of the mask) that the ray enters, as Unity's
// does; a collider the ray starts inside is not hit, and the default mask leaves out the layer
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
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get { return m_Point; } }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            foreach (var go in PlayerLoop.LiveObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.m_Components)
                {
                    var box = c as BoxCollider;
                    float t;
                    if (box != null && box.enabled && Enters(box, ray, out t) && t <= best)
                    {
                        best = t;
                        hitInfo.m_Collider = box;
                        hitInfo.m_Point = ray.origin + ray.direction * t;
                    }
                }
            }
            return hitInfo.m_Collider != null;
        }

        // The distance along the ray at which it enters the box (slab test in the box's own space,
        // where the box is center ± size/2); false when it misses or starts inside.
        static bool Enters(BoxCollider box, Ray ray, out float t)
        {
            var tr = box.transform;
            Vector3 lo = tr.InverseTransformPoint(ray.origin) - box.center, ld = tr.InverseTransformPoint(ray.origin + ray.direction) - tr.InverseTransformPoint(ray.origin);
            float[] o = { lo.x, lo.y, lo.z }, d = { ld.x, ld.y, ld.z }, size = { box.size.x, box.size.y, box.size.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = Mathf.Abs(size[i]) / 2;
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -half || o[i] > half) { t = 0; return false; }
                    continue;
                }
                float a = (-half - o[i]) / d[i], b = (half - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
            }
            t = near;
            return near <= far && near > 0;
        }
    }
}
