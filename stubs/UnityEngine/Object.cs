// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). Nothing renders; objects live in Engine.objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject copy = Engine.copy(source, null, map);
            copy.active_self = true;
            foreach (var c in map.Values.OfType<Component>()) Engine.relink(c, map);
            Engine.awake_tree(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.destroy_later(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal bool active_self = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active_self;
        public bool activeInHierarchy => active_self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            active_self = value;
            if (value) Engine.awake_tree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.loading && activeInHierarchy) Engine.awake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal virtual Component clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component clone()
        {
            var c = (MonoBehaviour)base.clone();
            c.awoken = c.started = false;
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, steps = routine };
            Engine.step(r);
            return null;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, wait = time });
        }
    }

    public class Coroutine { }

    public class Transform : Component
    {
        internal Vector3 local_position;
        internal Quaternion local_rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        // Like Unity, a new parent keeps the world position and rotation.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 localPosition { get { return local_position; } set { local_position = value; } }

        public Vector3 position
        {
            get { return _parent is null ? local_position : _parent.position + _parent.rotation * local_position; }
            set { local_position = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? local_rotation : _parent.rotation * local_rotation; }
            set { local_rotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Transform GetChild(int index) { return children[index]; }
    }
}
