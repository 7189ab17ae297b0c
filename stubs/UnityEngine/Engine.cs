//Stand-in for the Unity engine: the host's part (scene, frame loop, serialized fields), input, time, log and scenes
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        //Builds the scene of the given name anew
        public static Action<string> Builder;
        public static Vector3 Mouse = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        //Keeps the object and its children out of the running scene until Instantiate copies them in
        public static GameObject Prefab(GameObject prefab)
        {
            Objects.RemoveAll(prefab.Tree().Contains);
            return prefab;
        }

        //Sets serialized fields by name, as a scene file does: name, value, name, value...
        public static T Set<T>(T component, params object[] fields) where T : Component
        {
            for (int i = 0; i < fields.Length; i += 2)
            {
                component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
            }
            return component;
        }

        //Destroys the running scene, builds the named one and draws its gizmos
        public static void Load(string name)
        {
            foreach (GameObject gameObject in Objects.ToList())
            {
                Object.Destroy(gameObject);
            }
            Routines.Clear();
            Physics.Clear();
            SceneManager.active = name;
            SceneManager.pending = null;
            Builder(name);
            Broadcast("OnDrawGizmos", behaviour => true);
        }

        //One frame with these keys held, in Unity's order
        public static void Frame(params KeyCode[] keys)
        {
            HashSet<KeyCode> before = held;
            held = keys.Where(key => key != KeyCode.None).ToHashSet();
            down = held.Except(before).ToHashSet();
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(behaviour => !behaviour.started && behaviour.enabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Broadcast("FixedUpdate", behaviour => behaviour.started && behaviour.enabled);
            Physics.Step();
            Broadcast("Update", behaviour => behaviour.started && behaviour.enabled);
            foreach (var (owner, routine) in Routines.ToList())
            {
                if (!Alive(owner) || !routine.MoveNext())
                {
                    Routines.Remove((owner, routine));
                }
            }
            foreach (NavMeshAgent agent in Components<NavMeshAgent>())
            {
                agent.Move();
            }
            if (SceneManager.pending != null)
            {
                Load(SceneManager.pending);
            }
        }

        //Every component of that type in the running scene
        public static List<T> Components<T>() where T : class
        {
            return Objects.SelectMany(gameObject => gameObject.GetComponents<T>()).ToList();
        }

        internal static bool Alive(Component component)
        {
            return !component.destroyed && !component.gameObject.destroyed;
        }

        static void Broadcast(string message, Func<MonoBehaviour, bool> receives)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(receives))
            {
                Call(behaviour, message);
            }
        }

        //Sends a message to every live script on the object
        internal static void Send(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                Call(behaviour, message, argument);
            }
        }

        //Calls the script's method of that name, private ones too, where it has one
        internal static object Call(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return Alive(behaviour) ? method?.Invoke(behaviour, arguments) : null;
        }
    }

    public enum KeyCode
    {
        None, Space, E, R, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0
    }

    //Keys held in this frame, as the host sets them; down in the first frame held
    public static class Input
    {
        public static Vector3 mousePosition => Engine.Mouse;

        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }
    }

    public static class Time
    {
        public static float deltaTime => .02f;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    //Lines on standard error: the renderer is not rebuilt
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
            Console.Error.WriteLine($"DrawRay {start} {dir}");
        }
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.Error.WriteLine($"DrawSphere {center} {radius}");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    //A load takes effect at the end of the frame
    public static class SceneManager
    {
        internal static string active, pending;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }
    }
}
