// Stand-in for the Unity engine (not Unity's code): the scene's objects, components and behaviours,
// with only the members that src/ and example/ call. Host is the stand-in's own, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object obj) => (object)obj == null || obj.destroyed;
        public static implicit operator bool(Object obj) => !Gone(obj);
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys at once: the object leaves the scene and its parent immediately, and its
        /// children go with it. Unity waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component component) component.gameObject.components.Remove(component);
            if (obj is GameObject gameObject)
            {
                Host.objects.Remove(gameObject);
                gameObject.transform.SetParent(null);
                foreach (Transform child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
                foreach (Component each in gameObject.components) each.destroyed = true;
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.components.Clear();
            foreach (Component component in original.components) copy.components.Add(component.Copy(copy));
            foreach (Transform child in original.transform.children) Instantiate(child.gameObject).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) Host.behaviours.Add(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles, localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored, and position is one stored value that a parent never
        /// offsets. In Unity a child's world position follows its parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (Transform)base.Copy(owner);
            copy.parent = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Host.Catch(() => Host.Step(this, routine));
        public void Invoke(string methodName, float time) => Host.Later(this, time, () => Host.Call(this, methodName));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>
    /// The stand-in's own host side, not Unity's: what the editor and player do. It holds the
    /// scene, runs one frame at a time, sets the mouse and clears the scene.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(float due, MonoBehaviour owner, Action step)> waiting = new List<(float, MonoBehaviour, Action)>();

        public static void SetMouse(float x, float y, bool held)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.held = held;
        }

        /// <summary>Awake, then Start, then Update of every live behaviour, then the coroutines and Invokes that are due.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            var due = waiting.Where(entry => entry.due <= Time.time).ToList();
            // Awake runs here, in the first frame after AddComponent. Unity calls Awake during
            // AddComponent when the object is active.
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.awoken)) { behaviour.awoken = true; Call(behaviour, "Awake"); }
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started)) { behaviour.started = true; Call(behaviour, "Start"); }
            foreach (MonoBehaviour behaviour in Live()) Call(behaviour, "Update");
            foreach (var entry in due)
            {
                waiting.Remove(entry);
                if (entry.owner) Catch(entry.step);
            }
            Input.wasHeld = Input.held;
        }

        /// <summary>Destroys every object of the scene and drops what was waiting.</summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in objects.ToList()) Object.Destroy(gameObject);
            waiting.Clear();
            SetMouse(0, 0, false);
            Input.wasHeld = false;
        }

        static List<MonoBehaviour> Live()
        {
            behaviours.RemoveAll(behaviour => !behaviour);
            return behaviours.Where(behaviour => behaviour.enabled && behaviour.gameObject.activeInHierarchy).ToList();
        }

        internal static void Call(MonoBehaviour behaviour, string method)
        {
            var call = (Action)Delegate.CreateDelegate(typeof(Action), behaviour, method, false, false);
            if (call != null) Catch(call);
        }

        internal static void Catch(Action action)
        {
            try { action(); }
            catch (Exception exception) { Console.WriteLine(exception); }
        }

        internal static void Later(MonoBehaviour owner, float delay, Action step) => waiting.Add((Time.time + delay, owner, step));

        /// <summary>Runs a coroutine up to its next yield; it goes on when its WaitForSeconds, or the frame, is over.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                Later(owner, routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Step(owner, routine));
        }
    }
}
