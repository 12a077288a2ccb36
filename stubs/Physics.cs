// Stand-in for the Unity engine's physics and camera (Collider, BoxCollider, Rigidbody, Physics,
// Camera): axis-aligned boxes, an orthographic camera looking along +z, no simulation step.
using System;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 Min { get { return transform.position; } }
        internal virtual Vector3 Max { get { return transform.position; } }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }
    }

    /// <summary>A box of the given size around the transform's position plus center.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Min { get { return transform.position + center - size / 2; } }
        internal override Vector3 Max { get { return transform.position + center + size / 2; } }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>Impulses change the velocities at once; nothing moves the body here.</summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>
        /// Every ForceMode adds force divided by mass, as Unity's Impulse does. In Unity,
        /// VelocityChange and Acceleration ignore mass, and Force and Acceleration also scale by
        /// the time step. Constraints are ignored too.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force / mass; }
        public void AddTorque(float x, float y, float z, ForceMode mode) { angularVelocity += new Vector3(x, y, z) / mass; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float nearest = float.PositiveInfinity;
            foreach (Collider c in Host.FindAll<Collider>().Where(c => c.enabled))
            {
                float enter = 0, exit = float.PositiveInfinity;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] min = { c.Min.x, c.Min.y, c.Min.z }, max = { c.Max.x, c.Max.y, c.Max.z };
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (o[i] < min[i] || o[i] > max[i]) exit = -1;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                // A ray that starts inside a box enters it at distance 0 and counts as a hit.
                // Unity does not report colliders that contain the ray's origin.
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = c, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Orthographic, looking along +z; rotation is not taken into account.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main { get { return Host.FindAll<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

        private float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Ray(new Vector3(p.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z), Vector3.forward);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }
    }
}
