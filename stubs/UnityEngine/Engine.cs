// A stand-in for the Unity engine, not the engine itself: its objects, components, scripts and
// player loop, with only the members that the game's scripts and the example host call. The host
// builds a scene into Engine.Scene and plays it with Engine.Run, in frames of Time.deltaTime; real
// time is the loop's own clock. No parenting: GetComponentInChildren looks at the object itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The objects in play. Clear it to load a new scene; take a prefab out of it.</summary>
        public static List<GameObject> Scene = new List<GameObject>();

        static int frames;
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        internal static float Now { get { return frames * Time.deltaTime; } }

        /// <summary>Plays the scene for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frames++;
            var live = Scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var m in live.Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            foreach (var m in live)
            {
                Call(m, "FixedUpdate");
            }
            Contacts();
            foreach (var m in live)
            {
                Call(m, "Update");
            }
            foreach (var m in live)
            {
                foreach (var r in m.routines.ToList())
                {
                    if (m.routines.Contains(r) && Due(r.at)) Step(m, r);
                }
                foreach (var r in m.invokes.Where(r => Due(r.at)).ToList())
                {
                    r.at += r.rate;
                    Call(m, r.name);
                }
            }
            Scene.RemoveAll(g => Due(g.destroyAt));
        }

        static bool Due(float at)
        {
            return at <= Now + 0.001f;
        }

        /// <summary>Runs a coroutine to its next yield, and drops it when it ends.</summary>
        internal static void Step(MonoBehaviour m, Routine r)
        {
            if (r.run.MoveNext())
            {
                r.at = Now + ((r.run.Current as WaitForSecondsRealtime)?.seconds ?? 0);
            }
            else
            {
                m.routines.Remove(r);
            }
        }

        /// <summary>Calls OnTriggerEnter on both objects' scripts when two enabled sphere colliders begin to overlap.</summary>
        static void Contacts()
        {
            var colliders = Scene.Where(g => g.active).SelectMany(g => g.components.OfType<SphereCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>()) Call(m, "OnTriggerEnter", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>()) Call(m, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        /// <summary>Calls a script's method by name, private or not, as the engine does; none if it has none.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>Puts a clone in play with copies of the original's components, and wakes them.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var from = (GameObject)original;
            var clone = new GameObject(from.name + "(Clone)");
            clone.tag = from.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var c in from.components.Where(c => !(c is Transform)))
            {
                clone.components.Add(c.Clone(clone));
            }
            foreach (var c in clone.components)
            {
                Engine.Call(c, "Awake");
            }
            return clone;
        }

        /// <summary>Takes the object out of play at the end of the frame that is t seconds on.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            var go = (GameObject)obj;
            go.destroyAt = System.Math.Min(go.destroyAt, Engine.Now + t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal float destroyAt = float.MaxValue;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.Scene.Find(g => g.active && g.name == name);
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal virtual Component Clone(GameObject to)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = to;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public void Rotate(Vector3 eulers)
        {
            rotation.eulerAngles.x += eulers.x;
            rotation.eulerAngles.y += eulers.y;
            rotation.eulerAngles.z += eulers.z;
        }
    }

    /// <summary>A running coroutine, or with a rate, a repeating invoke; at is when it is next due.</summary>
    internal class Routine
    {
        public string name;
        public IEnumerator run;
        public float at;
        public float rate;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<Routine> routines = new List<Routine>();
        internal List<Routine> invokes = new List<Routine>();

        /// <summary>Runs the named coroutine at once to its first yield.</summary>
        public void StartCoroutine(string methodName)
        {
            var r = new Routine { name = methodName, run = (IEnumerator)Engine.Call(this, methodName) };
            routines.Add(r);
            Engine.Step(this, r);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.name == methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Routine { name = methodName, at = Engine.Now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(r => r.name == methodName);
        }

        internal override Component Clone(GameObject to)
        {
            var m = (MonoBehaviour)base.Clone(to);
            m.started = false;
            m.routines = new List<Routine>();
            m.invokes = new List<Routine>();
            return m;
        }
    }
}
