//Stand-in for the Unity engine: a plain physics step of axis-aligned boxes, rays and the camera's view
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        const float Gravity = 9.81f;
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        //The nearest enabled collider along the ray, passing over those that hold its start
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider collider in Colliders())
            {
                if (!collider.bounds.Contains(origin) && collider.bounds.Hit(origin, direction.normalized) is float distance && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add(Pair(collider1, collider2));
        }

        internal static void Clear()
        {
            ignored.Clear();
            contacts.Clear();
        }

        //Moves the bodies, then sends OnTriggerStay for each overlap with a trigger and OnCollisionEnter for each new contact
        internal static void Step()
        {
            List<Collider> colliders = Colliders();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in Engine.Components<Rigidbody>().Where(body => !body.isKinematic))
            {
                Move(body, colliders, touching);
            }
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider collider = colliders[i];
                foreach (Collider other in colliders.Skip(i + 1))
                {
                    // Trigger and collision messages go to any overlapping pair here, even when
                    // neither has a Rigidbody, which Unity requires on at least one side; Step
                    // sends no OnTriggerEnter, OnTriggerExit, OnCollisionStay or OnCollisionExit.
                    if (Body(collider) == Body(other) || ignored.Contains(Pair(collider, other)) || !collider.bounds.Overlaps(other.bounds))
                    {
                        continue;
                    }
                    if (collider.isTrigger || other.isTrigger)
                    {
                        Send(collider, "OnTriggerStay", other);
                        Send(other, "OnTriggerStay", collider);
                    }
                    else
                    {
                        touching.Add(Pair(collider, other));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Except(contacts))
            {
                Send(a, "OnCollisionEnter", new Collision { collider = b });
                Send(b, "OnCollisionEnter", new Collision { collider = a });
            }
            contacts = touching;
        }

        //Gravity, then the velocity axis by axis, stopped at a solid collider that it did not already overlap
        static void Move(Rigidbody body, List<Collider> colliders, HashSet<(Collider, Collider)> touching)
        {
            if (body.useGravity)
            {
                body.velocity.y -= Gravity * Time.deltaTime;
            }
            Collider own = body.GetComponent<Collider>();
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float want = body.velocity[axis] * Time.deltaTime, move = want;
                if (own != null && own.enabled && !own.isTrigger)
                {
                    // Bodies move as axis-aligned boxes and never turn from a contact, unlike
                    // Unity's rigid bodies.
                    Bounds from = own.bounds, to = own.bounds;
                    to.center[axis] += want;
                    foreach (Collider other in colliders.Where(other => !other.isTrigger && Body(other) != body && !ignored.Contains(Pair(own, other))))
                    {
                        if (to.Overlaps(other.bounds) && !from.Overlaps(other.bounds))
                        {
                            move = want > 0 ? Math.Min(move, other.bounds.Min(axis) - from.Max(axis)) : Math.Max(move, other.bounds.Max(axis) - from.Min(axis));
                            touching.Add(Pair(own, other));
                        }
                    }
                }
                if (move != want)
                {
                    if (axis == 1 && want < 0)
                    {
                        Friction(body);
                    }
                    body.velocity[axis] = 0;
                }
                Vector3 position = body.transform.position;
                position[axis] += move;
                body.transform.position = position;
            }
        }

        //Slows a body along the ground by 0.6 times gravity, down to zero
        static void Friction(Rigidbody body)
        {
            float speed = new System.Numerics.Vector2(body.velocity.x, body.velocity.z).Length();
            float kept = speed > 0 ? Math.Max(0, speed - .6f * Gravity * Time.deltaTime) / speed : 0;
            body.velocity.x *= kept;
            body.velocity.z *= kept;
        }

        static List<Collider> Colliders()
        {
            return Engine.Components<Collider>().Where(collider => collider.enabled).ToList();
        }

        static (Collider, Collider) Pair(Collider a, Collider b)
        {
            return a.id < b.id ? (a, b) : (b, a);
        }

        //The Rigidbody on the collider's object or its nearest parent
        static Rigidbody Body(Collider collider)
        {
            for (Transform part = collider.transform; part != null; part = part.parent)
            {
                if (part.GetComponent<Rigidbody>() is Rigidbody body)
                {
                    return body;
                }
            }
            return null;
        }

        //To the collider's object and to its Rigidbody's object
        static void Send(Collider collider, string message, object argument)
        {
            Engine.Send(collider.gameObject, message, argument);
            GameObject body = Body(collider)?.gameObject;
            if (body != null && body != collider.gameObject)
            {
                Engine.Send(body, message, argument);
            }
        }
    }

    public static class GeometryUtility
    {
        /// <summary>
        /// Field of view, near and far planes are fixed at Unity's camera defaults instead of read
        /// from the camera, and the aspect is always the screen's, whereas Unity's follows the
        /// camera's rect.
        /// </summary>
        const float FieldOfView = 60, Near = .3f, Far = 1000;

        //The six sides of the camera's view from its world position and rotation
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform eye = camera.transform;
            Vector3 forward = eye.forward, right = eye.right, up = new Vector3(System.Numerics.Vector3.Cross(forward.N, right.N));
            float vertical = MathF.Tan(FieldOfView * MathF.PI / 360), horizontal = vertical * Screen.width / Screen.height;
            // The planes come near, far, left, right, bottom, top, whereas Unity returns left,
            // right, bottom, top, near, far.
            return new[]
            {
                new Plane(forward, eye.position + forward * Near),
                new Plane(forward * -1, eye.position + forward * Far),
                new Plane(forward * horizontal + right, eye.position),
                new Plane(forward * horizontal - right, eye.position),
                new Plane(forward * vertical + up, eye.position),
                new Plane(forward * vertical - up, eye.position),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            return planes.All(plane => plane.Holds(bounds));
        }
    }
}
