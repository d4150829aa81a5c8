// A stand-in for the Unity engine: objects, their hierarchy and the scripts on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }
        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override string ToString() {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) {
            Host.destroying.Add((GameObject)obj);
        }
        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).kept = true;
        }
        /// <summary>
        /// Copies every component field by field onto a new, active object of the scene, woken at once.
        /// </summary>
        public static Object Instantiate(Object original) {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = source.transform.position;
            foreach (Component component in source.components) {
                Component clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour script) {
                    script.awoken = false;
                    script.started = false;
                }
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Host.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object {
        public Transform transform;
        public bool activeSelf = true;
        internal bool kept;
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") {
        }
        public GameObject(string name) : this(name, false) {
        }
        internal GameObject(string name, bool asset) {
            this.name = name;
            this.asset = asset;
            transform = new Transform { gameObject = this };
            if (!asset) {
                Host.objects.Add(this);
            }
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) {
            activeSelf = value;
            Host.Wake(this);
        }
        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Wake(this);
            return component;
        }
        /// <summary>
        /// Calls the named method, public or private, on each script of the object.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
                Host.Call(script, methodName);
            }
        }
        /// <summary>
        /// Finds an active object of the scene by name; null when there is none.
        /// </summary>
        public static GameObject Find(string name) {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public Transform transform {
            get { return gameObject.transform; }
        }
        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
        public T[] GetComponents<T>() {
            return gameObject.components.OfType<T>().ToArray();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the named IEnumerator method up to its first yield, then a step each frame after Update.
        /// </summary>
        public void StartCoroutine(string methodName) {
            IEnumerator routine = Host.Call(this, methodName) as IEnumerator;
            if (routine != null && Host.Guard(routine.MoveNext)) {
                Host.coroutines.Add((this, routine));
            }
        }
    }

    /// <summary>
    /// Keeps world positions only: a parent does not move its children.
    /// </summary>
    public class Transform : Component {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent) {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
        /// <summary>
        /// A direct child by name, active or not.
        /// </summary>
        public Transform Find(string name) {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }
}
