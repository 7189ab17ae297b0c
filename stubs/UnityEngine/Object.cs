//Stand-in for the Unity engine: the object model, a scene of game objects with components in a hierarchy
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace UnityEngine
{
    public class SerializeFieldAttribute : System.Attribute
    {
    }

    /// <summary>
    /// With no == override here, a destroyed object still differs from null, whereas Unity's Object
    /// compares equal to null once destroyed.
    /// </summary>
    public class Object
    {
        static int count;
        internal int id = ++count;
        internal bool destroyed;

        //A copy of its field values, with an id of its own
        internal Object Clone()
        {
            Object clone = (Object)MemberwiseClone();
            clone.id = ++count;
            return clone;
        }

        //A copy of the whole hierarchy placed in the running scene, with or without a parent
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            // The copy keeps the original name, where Unity appends (Clone); a component as
            // original throws here, while Unity copies its game object.
            GameObject copy = (original as GameObject).Copy(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed)
            {
                return;
            }
            // Destruction is immediate here, marking the hierarchy and taking it out of the scene,
            // while Unity waits until after the current frame's Update loop.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (GameObject part in gameObject.Tree().ToList())
                {
                    part.destroyed = true;
                    Engine.Objects.Remove(part);
                }
                gameObject.transform.parent = null;
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        //A new game object joins the running scene
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        //Itself first, then its children, depth first
        public T GetComponentInChildren<T>() where T : class
        {
            return Tree().Select(part => part.GetComponent<T>()).FirstOrDefault(component => component != null);
        }

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(gameObject => gameObject.tag == tag).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                // MemberwiseClone leaves fields pointing at the originals, while Unity remaps
                // references within the copied hierarchy to the copies.
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : class
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        //Runs the named method to its first yield, then resumes it each frame
        public void StartCoroutine(string methodName)
        {
            System.Collections.IEnumerator routine = (System.Collections.IEnumerator)Engine.Call(this, methodName);
            // Any yielded value waits just one frame here, whereas Unity honours yield
            // instructions such as WaitForSeconds.
            if (routine.MoveNext())
            {
                Engine.Routines.Add((this, routine));
            }
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal System.Numerics.Quaternion localRotation = System.Numerics.Quaternion.Identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        //Setting the parent keeps the world position and rotation
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            // World position ignores the parents' scale here, unlike Unity, where a parent's scale
            // also stretches its children's offsets.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation.Rotate(localPosition);
            set => localPosition = parentTransform == null ? value : new Quaternion(System.Numerics.Quaternion.Inverse(parentTransform.rotation.q)).Rotate(value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => new Quaternion(parentTransform == null ? localRotation : System.Numerics.Quaternion.Concatenate(localRotation, parentTransform.rotation.q));
            set => localRotation = parentTransform == null ? value.q : System.Numerics.Quaternion.Concatenate(value.q, System.Numerics.Quaternion.Inverse(parentTransform.rotation.q));
        }

        //Degrees from 0 up to 360, turned about z, then x, then y
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 up = rotation.Rotate(new Vector3(0, 1, 0));
                return new Vector3(Degrees(Math.Asin(-forward.y)), Degrees(Math.Atan2(forward.x, forward.z)), Degrees(Math.Atan2(right.y, up.y)));
            }
            set => rotation = new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(value.y * Radians, value.x * Radians, value.z * Radians));
        }

        public Vector3 forward => rotation.Rotate(new Vector3(0, 0, 1));
        public Vector3 right => rotation.Rotate(new Vector3(1, 0, 0));
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        //Faces the point with the world's up; toward its own position it changes nothing
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 way = worldPosition - position;
            if (way.N.Length() > 0)
            {
                float flat = new Vector2(way.x, way.z).Length();
                rotation = new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(way.x, way.z), MathF.Atan2(-way.y, flat), 0));
            }
        }

        const float Radians = MathF.PI / 180;

        static float Degrees(double radians)
        {
            double degrees = Math.Round(radians / Radians, 4);
            return (float)((degrees % 360 + 360) % 360);
        }
    }
}
