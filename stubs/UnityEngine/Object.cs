// Plain stand-in for the Unity engine: the scene's objects and components, and the host's frame loop.
// Written from what the game's scripts call; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool alive => true;

        // As in Unity, a destroyed object (and each of its components) compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        // The copy is active and its components carry the original's field values.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => c is not Transform))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m) m.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Instantiate(original, parent.position, parent.rotation);
            copy.transform.parent = parent;
            return copy;
        }

        // Takes effect when the frame ends.
        public static void Destroy(GameObject obj) => Host.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        internal override bool alive => !destroyed;
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        // An object runs only while it and all its parents are active.
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found is null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        // Calls the method on every component that has it; no receiver is no error.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToList()) Host.Call(c, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool alive => gameObject.alive;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 up => rotation * Vector3.up;
        // Self space: the object's rotation is applied to the translation.
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        // Enumerates the direct children.
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    // The host's part, not Unity's API: runs frames over the scene and empties it.
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            touching.Clear();
            Input.down.Clear();
        }

        // One frame: Start of components not started yet, contacts, Update, LateUpdate, then the frame's Destroys.
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Each("Start");
            Contacts();
            Each("Update");
            Each("LateUpdate");
            foreach (GameObject o in doomed.ToList()) Remove(o);
            doomed.Clear();
            Input.down.Clear();
        }

        static void Each(string method)
        {
            bool start = method == "Start";
            foreach (MonoBehaviour m in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                // Start once, before the first Update; Update and LateUpdate only once started.
                if (!m.gameObject.activeInHierarchy || m.started == start) continue;
                m.started = true;
                Call(m, method, null);
            }
        }

        // Two active colliders that start to overlap both get OnCollisionEnter2D with the other object.
        static void Contacts()
        {
            List<CircleCollider2D> colliders = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c is not null).ToList();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            List<(GameObject, GameObject)> begun = new List<(GameObject, GameObject)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 d = colliders[i].transform.position - colliders[j].transform.position;
                    float r = colliders[i].radius + colliders[j].radius;
                    if (d.x * d.x + d.y * d.y >= r * r) continue;
                    var pair = (colliders[i].gameObject, colliders[j].gameObject);
                    now.Add(pair);
                    if (!touching.Contains(pair)) begun.Add(pair);
                }
            touching = now;
            foreach ((GameObject a, GameObject b) in begun)
            {
                a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
                b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
            }
        }

        static void Remove(GameObject o)
        {
            foreach (Transform child in o.transform) Remove(child.gameObject);
            o.destroyed = true;
            o.transform.parent = null;
            objects.Remove(o);
        }

        // A script that throws is printed to stderr, as Unity's console does, and the frame goes on.
        internal static void Call(Component c, string method, object value)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m is null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                e = e.InnerException ?? e;
                Console.Error.WriteLine(c.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
