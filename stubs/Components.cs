// Stand-in for the engine's built-in components, physics queries and navigation agent: plain data,
// with boxes around object positions for colliders and straight-line moves for agents.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Nothing renders here, so no camera is ever the current one.
        /// </summary>
        public static Camera current => null;
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];

        public Material[] sharedMaterials
        {
            get => materials;
            set => materials = value;
        }
    }

    public class AudioSource : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>
    /// A box of the given size centred on the object's position, turning with nothing.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }

        /// <summary>
        /// Distance along the ray to where it enters the box, or NaN on a miss or from inside.
        /// </summary>
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            Vector3 c = transform.position;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return float.NaN;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : float.NaN;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>
        /// The nearest box entered within maxDistance, among colliders whose layer is in layerMask.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            direction = direction.normalized;
            float nearest = Object.FindObjectsOfType<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
                .Select(c => c.Entry(origin, direction)).Where(t => t <= maxDistance).DefaultIfEmpty(float.NaN).Min();
            hitInfo = new RaycastHit { point = origin + direction * nearest };
            return !float.IsNaN(nearest);
        }
    }

    /// <summary>
    /// Each frame the host moves the object straight toward the destination at speed.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public float acceleration;
        public float angularSpeed;
        public int areaMask = -1;
        public bool updateRotation = true;
        public Vector3 velocity;
        public float remainingDistance;
        bool hasDestination;
        Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            remainingDistance = Vector3.Distance(transform.position, target);
            return true;
        }

        internal void Move()
        {
            if (!hasDestination)
            {
                return;
            }
            var toTarget = destination - transform.position;
            var direction = toTarget.normalized;
            float step = Math.Min(speed * Time.deltaTime, toTarget.magnitude);
            transform.position += direction * step;
            velocity = direction * speed;
            if (updateRotation && step > 0)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
            remainingDistance = Vector3.Distance(transform.position, destination);
        }
    }
}
