// Stand-in for the Unity engine: Collision and ContactPoint, the argument of OnCollisionEnter/Stay/Exit.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }

        /// <summary>Points from the other collider toward the one receiving the message.</summary>
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        internal Rigidbody otherBody;

        /// <summary>The other body's velocity minus the receiver's.</summary>
        public Vector3 relativeVelocity { get; internal set; }

        public Collider collider { get; internal set; }

        /// <summary>As in Unity: the other collider's Rigidbody object when it has one, else the collider's.</summary>
        public GameObject gameObject { get { return otherBody != null ? otherBody.gameObject : collider.gameObject; } }

        public ContactPoint[] contacts { get; internal set; }
    }
}
