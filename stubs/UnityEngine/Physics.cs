// A plain stand-in for Unity's physics (not Unity's code): axis-aligned box colliders whose
// contacts Host reports each physics step, raycasts against them, and rigidbody state. Nothing
// moves a body by its velocity: the physics engine itself is not rebuilt.
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Acceleration = 5
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Placed at the transform's position and scaled by its scale, axis-aligned.
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 middle = transform.position + Vector3.Scale(center, scale);
            Vector3 half = Vector3.Scale(size, scale) * 0.5f;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            min = middle - half;
            max = middle + half;
        }

        internal bool Overlaps(BoxCollider other)
        {
            Bounds(out Vector3 min, out Vector3 max);
            other.Bounds(out Vector3 otherMin, out Vector3 otherMax);
            for (int i = 0; i < 3; i++)
            {
                if (min[i] > otherMax[i] || otherMin[i] > max[i]) return false;
            }
            return true;
        }

        // Distance along the ray to where it enters the box; a ray that starts inside misses.
        internal float Enter(Ray ray)
        {
            Bounds(out Vector3 min, out Vector3 max);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float origin = ray.origin[i], direction = ray.direction[i];
                if (direction == 0)
                {
                    if (origin < min[i] || origin > max[i]) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (min[i] - origin) / direction, t2 = (max[i] - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > 0 && near <= far ? near : float.PositiveInfinity;
        }
    }

    public class WheelCollider : Collider
    {
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;

        internal Collision(Collider other)
        {
            collider = other;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;
        public float maxAngularVelocity = 7;

        // Turned into angular velocity over one step, in the body's own axes.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque * Time.fixedDeltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
        }
    }

    public class FixedJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // The nearest box on an active object in the mask that the ray enters; triggers count.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (BoxCollider box in Host.Colliders())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                float distance = box.Enter(ray);
                if (distance <= maxDistance && distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.origin + ray.direction * distance };
                }
            }
            return hitInfo.collider != null;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            Host.IgnoreCollision(collider1, collider2, ignore);
        }
    }
}
