// Stand-in for the Unity engine: plain physics. Colliders are axis-aligned boxes, bodies rest until
// pushed, then fall with gravity and never collide; triggers report bodies that begin to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        Vector3 Half => new Vector3(Mathf.Abs(size.x * transform.localScale.x), Mathf.Abs(size.y * transform.localScale.y), Mathf.Abs(size.z * transform.localScale.z)) / 2;
        internal Vector3 Min => transform.position - Half;
        internal Vector3 Max => transform.position + Half;

        internal float Distance(Vector3 p)
        {
            Vector3 min = Min, max = Max;
            var closest = new Vector3(System.Math.Clamp(p.x, min.x, max.x), System.Math.Clamp(p.y, min.y, max.y), System.Math.Clamp(p.z, min.z, max.z));
            return (closest - p).magnitude;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float sleepThreshold = 0.005f;
        internal bool moving;
        Vector3 force;

        public void Sleep()
        {
            moving = false;
            velocity = force = Vector3.zero;
        }

        public void AddForce(float x, float y, float z, ForceMode mode) => Push(new Vector3(x, y, z), mode);

        /// <summary>Pushes away from the centre lowered by upwardsModifier, falling to nothing at radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            float strength = explosionForce * (1 - (transform.position - explosionPosition).magnitude / explosionRadius);
            if (strength > 0)
                Push((transform.position - (explosionPosition - new Vector3(0, upwardsModifier, 0))).normalized * strength, mode);
        }

        void Push(Vector3 push, ForceMode mode)
        {
            moving = true;
            if (mode == ForceMode.Impulse)
                velocity += push / mass;
            else
                force += push;
        }

        internal void Step(float dt)
        {
            // Here every moving body falls freely; Unity's bodies can turn gravity off and slow
            // down through drag.
            velocity += (force / mass + Physics.gravity) * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider body, Collider trigger)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders => Engine.objects.ToList().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live);

        internal static void Clear() => touching.Clear();

        /// <summary>The nearest live collider, triggers included, that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            // Unlike Unity, which does not report a collider that the ray starts inside, this stub
            // counts it, at distance 0.
            foreach (var c in Colliders)
            {
                float? d = Entry(ray, c.Min, c.Max);
                if (d < nearest)
                {
                    nearest = d.Value;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform is object;
        }

        static float? Entry(Ray ray, Vector3 min, Vector3 max)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            return near <= far ? near : (float?)null;
        }

        /// <summary>Solid colliders that the sphere touches; triggers are left out.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders.Where(c => !c.isTrigger && c.Distance(position) <= radius).ToArray();

        /// <summary>
        /// CheckSphere, like OverlapSphere, leaves triggers out here, while Unity's versions count
        /// triggers as well by default.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius) => OverlapSphere(position, radius).Length > 0;

        internal static void Step(float dt)
        {
            var bodies = Engine.objects.ToList().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b is object).ToList();
            foreach (var body in bodies.Where(b => b.moving))
                body.Step(dt);

            var triggers = Colliders.Where(c => c.isTrigger).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var body in bodies.Select(b => b.GetComponent<Collider>()).Where(c => c is object && c.Live))
                foreach (var trigger in triggers.Where(t => t.gameObject != body.gameObject && body.Overlaps(t)))
                {
                    now.Add((body, trigger));
                    if (touching.Contains((body, trigger)))
                        continue;
                    Enter(body.gameObject, trigger);
                    Enter(trigger.gameObject, body);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>
        /// Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and OnTriggerExit.
        /// </summary>
        static void Enter(GameObject target, Collider other)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().Where(Engine.Runs).ToList())
                Engine.Call(script, "OnTriggerEnter", other);
        }
    }
}
