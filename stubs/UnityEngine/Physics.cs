// Stand-in for the Unity engine: rigid bodies, colliders and collisions. There is no collision
// world: the host reports contacts, and each frame a body moves by its velocity.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionY = 4
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        private bool kinematic;

        /// <summary>
        /// Setting it drops the velocity.
        /// </summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                velocity = Vector3.zero;
            }
        }

        internal void Step(float deltaTime)
        {
            if (kinematic)
            {
                return;
            }

            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
            {
                velocity.y = 0f;
            }

            transform.position += velocity * deltaTime;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Without a collision world nothing is ever hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
