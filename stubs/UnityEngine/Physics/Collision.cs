// Stand-in for the Unity engine: Collision and ContactPoint, the argument of OnCollisionEnter/Stay/Exit.
namespace UnityEngine
{
    public struct ContactPoint
    {
        internal Vector3 at;
        internal Vector3 facing;

        public Vector3 point { get { return at; } }

        /// <summary>Points from the other collider toward the one receiving the message.</summary>
        public Vector3 normal { get { return facing; } }
    }

    public class Collision
    {
        internal Vector3 relative;
        internal Rigidbody otherBody;
        internal Collider other;
        internal ContactPoint[] points;

        /// <summary>The other body's velocity minus the receiver's.</summary>
        public Vector3 relativeVelocity { get { return relative; } }

        public Collider collider { get { return other; } }

        /// <summary>As in Unity: the other collider's Rigidbody object when it has one, else the collider's.</summary>
        public GameObject gameObject { get { return otherBody != null ? otherBody.gameObject : other.gameObject; } }

        public ContactPoint[] contacts { get { return points; } }
    }
}
