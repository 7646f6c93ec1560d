// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the game calls. There is no renderer and no
// world-space maths; the player loop that drives them is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>
        /// Marks the object destroyed at once, so it equals null on the very next line. Unity
        /// instead defers destruction to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) obj.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.kept = true;
        }

        /// <summary>Builds a fresh copy of a registered prefab, named "name(Clone)".</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject with a prefab builder can be copied here, and position and
            // rotation go to the local values. Unity clones any Object and places it in world
            // space.
            GameObject prefab = (GameObject)(Object)original;
            GameObject clone = prefab.prefabBuilder();
            clone.name = prefab.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localEulerAngles = rotation.eulerAngles;
            return (T)(Object)clone;
        }

        /// <summary>
        /// Only MonoBehaviours are searched here, so asking for a Transform or another built-in
        /// component gives null. Unity searches every loaded object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (MonoBehaviour b in Player.behaviours)
                if (!b.destroyed && b is T found && b.gameObject.activeInHierarchy) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> prefabBuilder;
        internal bool kept;
        bool active = true;
        readonly Transform tf;

        public GameObject(string name)
        {
            this.name = name;
            tf = new Transform { gameObject = this };
            components.Add(tf);
            Player.roots.Add(this);
        }

        public Transform transform { get { return tf; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (tf.parent == null || tf.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // As in Unity, a destroyed object cannot be used any more.
            if (destroyed) throw new MissingReferenceException("The GameObject '" + name + "' has been destroyed but is still being accessed.");
            if (active == value) return;
            active = value;
            Player.Refresh(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T found) return found;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.FindAll(c => !c.destroyed && c is T).ConvertAll(c => (T)c).ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Player.behaviours.Add(b);
            Player.Refresh(this);
            return c;
        }

        /// <summary>Calls the method of that name on every component that has one.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (!c.destroyed) Player.Send(c, methodName, value);
        }

        /// <summary>An active object by name, or by "a/b" path starting at any active object.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject root in Player.roots.ToArray())
            {
                GameObject found = FindActive(root, parts);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindActive(GameObject g, string[] parts)
        {
            if (!g.activeSelf) return null;
            Transform t = g.name == parts[0] ? g.transform : null;
            for (int i = 1; i < parts.Length && t != null; i++)
            {
                t = t.FindChild(parts[i]);
                if (t != null && !t.gameObject.activeSelf) t = null;
            }
            if (t != null) return t.gameObject;
            foreach (Transform child in g.transform)
            {
                GameObject found = FindActive(child.gameObject, parts);
                if (found != null) return found;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (tf.parent != null) tf.parent.children.Remove(tf);
            else Player.roots.Remove(this);
            MarkDestroyed(this);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.tf.children) MarkDestroyed(child.gameObject);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal override void DestroyNow()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Player.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Player.StartCoroutine(this, (IEnumerator)Player.Send(this, methodName));
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int readyFrame;
        internal float readyTime;
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 localEulerAngles;

        public Quaternion rotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        // Over a copy: the game moves children while it enumerates them.
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>Finds a child by name or by "a/b" path, inactive ones too.</summary>
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        // There is no world space here: local values stay as they are either way.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Player.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Player.roots.Add(gameObject);
            Player.Refresh(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Min(index, list.Count), this);
        }
    }
}
