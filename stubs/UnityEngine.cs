// Stand-in for the Unity engine's object model (no engine runs on these machines): objects and their
// components, activation, Instantiate, Destroy, scenes and the frame loop, with only what the scripts
// call. A host builds an object inactive, sets its public fields, then activates it, as a scene load
// does; a prefab is an object the host keeps inactive, and its copies come out active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            (copy as GameObject ?? ((Component)copy).gameObject).transform.position = position;
            return copy;
        }

        // Copies the whole hierarchy, then its public fields, pointing references into it at the copies.
        static Object Clone(Object original)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(root, null, map);
            // Only public, non-readonly fields are copied here; Unity copies serialized fields,
            // private ones marked SerializeField too.
            foreach (var pair in map)
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (!f.IsInitOnly)
                    {
                        object value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
                    }
            copy.name = root.name + "(Clone)";
            // The copy is switched on even when the original is inactive; Unity's Instantiate
            // keeps the original's active state.
            copy.SetActive(true);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.transform.SetParent(parent, false);
            go.active = parent && source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        public static void Destroy(Object obj)
        {
            // The object goes at once and gets no OnDisable or OnDestroy here; Unity defers
            // Destroy to the end of the frame and sends both.
            obj.destroyed = true;
            if (obj is Component c)
                c.gameObject.components.Remove(c);
            if (obj is GameObject go)
            {
                SceneManager.objects.Remove(go);
                go.transform.parent = null;
                foreach (Component comp in go.components)
                    comp.destroyed = true;
                foreach (Transform child in go.transform.children.ToArray())
                    Destroy(child.gameObject);
            }
        }

        public static T FindObjectOfType<T>() where T : Object =>
            SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            SceneManager.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was)
                Activate(value);
        }

        // Wakes and enables, or disables, the components of the part of the hierarchy that changed.
        void Activate(bool on)
        {
            foreach (Component c in components.ToArray())
                if (on)
                    c.Wake();
                else if (c is Behaviour b && b.enabled)
                    b.Send("OnDisable");
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.Activate(on);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type t in r.types)
                    if (GetComponent(t) == null)
                        AddComponent(t);
            Component c = Attach((Component)Activator.CreateInstance(type));
            if (activeInHierarchy)
                c.Wake();
            return c;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value)
        {
            // A message no component answers passes silently here, where Unity's default logs an
            // error.
            foreach (Component c in components.ToArray())
                c.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (!(this is Behaviour b) || b.enabled)
                Send("OnEnable");
        }

        // Calls this component's method of that name, private ones too, as the engine's messages do.
        internal object Send(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || destroyed)
                return null;
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        public Vector3 position, localScale = Vector3.one, eulerAngles;

        public Transform parent { get => up; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

        /// <summary>
        /// worldPositionStays is ignored, and positions here are not relative to the parent, unlike
        /// Unity's.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            up?.children.Remove(this);
            up = parent;
            up?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on != value && awoken && gameObject.activeInHierarchy)
                    Send(value ? "OnEnable" : "OnDisable");
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<IEnumerator> routines = new List<IEnumerator>();

        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Send(methodName);
            // Each yield waits exactly one frame here, whatever it returns; Unity honours yield
            // instructions such as WaitForSeconds.
            if (routine.MoveNext())
                routines.Add(routine);
        }

        internal void StepCoroutines()
        {
            foreach (IEnumerator routine in routines.ToArray())
                if (!routine.MoveNext())
                    routines.Remove(routine);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }

    public class ExecuteInEditMode : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>The host's hook into the player loop.</summary>
    public static class Engine
    {
        /// <summary>One frame: Start once before a behaviour's first Update, Update, one step of each
        /// coroutine, then OnPostRender on the objects that carry a Camera.</summary>
        public static void Frame()
        {
            List<MonoBehaviour> all = SceneManager.objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all.Where(Runs).Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in all.Where(b => b.started && Runs(b)))
                b.Send("Update");
            // A disabled or inactive behaviour's coroutines pause here and resume later; Unity
            // keeps them running when only the behaviour is disabled and stops them when its
            // object is deactivated.
            foreach (MonoBehaviour b in all.Where(Runs))
                b.StepCoroutines();
            foreach (MonoBehaviour b in all.Where(b => Runs(b) && b.GetComponent<Camera>() != null))
                b.Send("OnPostRender");
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The build's scene names, set by the host: index 0 the main menu, then the levels.</summary>
        public static string[] scenesInBuild = new string[0];
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static int active;

        public static int sceneCountInBuildSettings => scenesInBuild.Length;
        public static Scene GetActiveScene() => new Scene { name = scenesInBuild[active], buildIndex = active };
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(scenesInBuild, sceneName));

        /// <summary>Destroys the scene's objects and makes that scene the active one; the host then builds it.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // The load happens at once here, where Unity finishes a LoadScene in the next frame.
            foreach (GameObject o in objects.ToArray())
                Object.Destroy(o);
            active = sceneBuildIndex;
        }
    }
}
