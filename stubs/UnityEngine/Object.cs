// Stands in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        internal virtual bool gone => destroyed;

        // a destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.gone, bNull = b is null || b.gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Plain reference equality: a destroyed object's Equals(null) is false in this stub,
        /// whereas Unity's Equals compares the way == does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static GameObject Instantiate(GameObject original) => World.clone(original, null, null);
        public static GameObject Instantiate(GameObject original, Transform parent) => World.clone(original, parent, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject copy = World.clone(original, parent, position);
            copy.transform.localEulerAngles = rotation.eulerAngles;
            return copy;
        }

        /// <summary>
        /// A zero-delay Destroy takes effect at once in this stub: a GameObject and its children
        /// compare equal to null right away, and a component leaves its object's list. Unity
        /// instead delays destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0) World.doomed.Add((obj, Time.time + t));
            else if (obj is GameObject go) go.destroy();
            else if (obj is Component c && obj != null)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Marks the root of whatever object is passed, even a child. Unity's DontDestroyOnLoad
        /// only works on root objects and on components of root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).root.kept = true;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;

        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            World.objects.Add(this);
        }

        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool live => !destroyed && !root.asset;

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            World.awaken(this);
        }

        internal void attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!(c is MonoBehaviour)) return;
            // Unity's serializer leaves no public array, list or serializable class field null
            foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(c) != null || typeof(Object).IsAssignableFrom(type)) continue;
                if (type.IsArray) field.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null) field.SetValue(c, Activator.CreateInstance(type));
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            attach(c);
            World.awaken(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal void destroy()
        {
            if (destroyed) return;
            foreach (Transform child in transform) child.gameObject.destroy();
            destroyed = true;
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool gone => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.advance()) World.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wake;

        internal bool advance()
        {
            if (!routine.MoveNext()) return false;
            wake = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // a child's world position is its parent's plus its local position scaled by the parents' scale; no rotation maths
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(localScale, parent.lossyScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.lossyScale);
            set
            {
                if (parent == null) localPosition = value;
                else
                {
                    Vector3 scale = parent.lossyScale, offset = value - parent.position;
                    float divide(float a, float b) => b == 0 ? a : a / b;
                    localPosition = new Vector3(divide(offset.x, scale.x), divide(offset.y, scale.y), divide(offset.z, scale.z));
                }
            }
        }

        public Quaternion rotation => new Quaternion { eulerAngles = localEulerAngles };

        public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            // Throws for a root Transform, which has no parent in this stub; Unity also reorders
            // root objects.
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
