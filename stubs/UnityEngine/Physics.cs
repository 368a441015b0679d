// Stand-in for the engine's physics: no dynamics. Raycast, Linecast and OverlapSphere test the
// world bounds of enabled colliders (sphere or box) against the layer mask; Rigidbody and
// WheelCollider keep what scripts set, and forces change the velocity over one physics step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        internal static float MaxScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * MaxScale(transform))); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 min = Vector3.one * float.PositiveInfinity, max = Vector3.one * float.NegativeInfinity;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    Vector3 p = transform.TransformPoint(corner);
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * MaxScale(transform))); }
        }
    }

    public enum RigidbodyInterpolation
    {
        Interpolate = 1
    }

    public enum CollisionDetectionMode
    {
        Continuous = 1
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        public bool detectCollisions = true;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;

        /// <summary>A force acting for one physics step changes the velocity by F / m * dt.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
                velocity = velocity + force * (Time.fixedDeltaTime / mass);
        }

        public void AddTorque(Vector3 torque)
        {
            // Torque is divided by mass here, where Unity divides it by the body's inertia tensor,
            // so angular velocity changes differ from the engine's.
            if (!isKinematic)
                angularVelocity = angularVelocity + torque * (Time.fixedDeltaTime / mass);
        }

        public void AddTorque(float x, float y, float z)
        {
            AddTorque(new Vector3(x, y, z));
        }

        /// <summary>Pushes the body away from the explosion, weaker with distance, nothing beyond the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
                return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = (away + Vector3.up * upwardsModifier).normalized;
            AddForce(direction * (explosionForce * falloff));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;

        /// <summary>Host entry: the engine builds these; a host sends one with OnCollisionEnter.</summary>
        public Collision(Collider other, Vector3 point)
        {
            collider = other;
            // The single contact's normal is always up in this stub, while Unity reports the
            // surface normal at each contact.
            contacts = new[] { new ContactPoint { point = point, normal = Vector3.up } };
        }

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return EngineHost.LiveObjects()
                .Where(g => g.activeInHierarchy && ((1 << g.layer) & layerMask) != 0)
                .SelectMany(g => g.GetComponents<Collider>())
                .Where(c => c.enabled);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders(layerMask))
            {
                float distance;
                // Hits are tested against axis-aligned world bounds, so a sphere acts as its
                // bounding box. A ray that starts inside a collider hits it at distance 0, where
                // Unity does not detect colliders that contain the ray's origin.
                if (c.bounds.IntersectRay(ray, out distance) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    Vector3 point = ray.GetPoint(distance);
                    // The normal points from the bounds' centre to the hit point, not along the
                    // collider's surface as Unity reports it.
                    hitInfo = new RaycastHit { point = point, distance = distance, collider = c, normal = (point - c.bounds.center).normalized };
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, AllLayers);
        }
    }
}
