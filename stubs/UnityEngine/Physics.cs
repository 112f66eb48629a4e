// Stand-in for the Unity engine, not the engine: colliders, raycasts and a top-down camera.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        // Distance along the ray to the collider, or infinity.
        internal virtual float Hit(Ray ray)
        {
            return float.PositiveInfinity;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        // The radius grows with the object's scale.
        internal float worldRadius { get { return radius * transform.localScale.x; } }

        internal bool Overlaps(SphereCollider other)
        {
            return (other.transform.position - transform.position).magnitude < worldRadius + other.worldRadius;
        }

        internal override float Hit(Ray ray)
        {
            Vector3 o = ray.origin - transform.position;
            float b = o.x * ray.direction.x + o.y * ray.direction.y + o.z * ray.direction.z;
            float c = o.x * o.x + o.y * o.y + o.z * o.z - worldRadius * worldRadius;
            float t = -b - MathF.Sqrt(b * b - c);
            return t >= 0 ? t : float.PositiveInfinity;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override float Hit(Ray ray)
        {
            Vector3 c = transform.position, s = transform.localScale;
            float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] h = { size.x * s.x / 2, size.y * s.y / 2, size.z * s.z / 2 };
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (float.IsNaN(t1) || float.IsNaN(t2))
                    return float.PositiveInfinity;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public static class Physics
    {
        // The nearest non-trigger collider on the ray.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            Ray ray = new Ray { origin = origin, direction = direction };
            hit = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (Collider c in PlayerLoop.All<Collider>())
            {
                // Triggers are skipped here. Unity's Raycast hits trigger colliders too by
                // default.
                float t = c.isTrigger ? float.PositiveInfinity : c.Hit(ray);
                if (t < nearest)
                {
                    nearest = t;
                    hit.point = origin + direction * t;
                    hit.transform = c.transform;
                }
            }
            return hit.transform;
        }
    }

    // Looks straight down: the screen point (x, y) is the ground point (x, z).
    public class Camera : Component
    {
        /// <summary>
        /// This returns the first camera found. Unity's Camera.main returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return PlayerLoop.All<Camera>().Find(c => true); } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = new Vector3(p.x, transform.position.y, p.y), direction = new Vector3(0, -1, 0) };
        }
    }
}
