//Stand-in for the Unity engine: the built-in components that the scripts use
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float depth;
    }

    public class AudioListener : Behaviour
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    //A box the size of its transform's localScale
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }
}

namespace UnityEngine.AI
{
    //Walks straight to its destination: the navigation mesh is the engine's
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float speed = 3.5f;
        public bool updatePosition = true;
        public bool updateRotation = true;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        //Moves at its speed without overshooting, facing the way it walks
        internal void Move()
        {
            Vector3 way = destination - transform.position;
            float length = way.N.Length();
            if (!enabled || !updatePosition || length == 0)
            {
                return;
            }
            transform.position += way * (Math.Min(speed * Time.deltaTime, length) / length);
            if (updateRotation)
            {
                transform.LookAt(transform.position + new Vector3(way.x, 0, way.z));
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
