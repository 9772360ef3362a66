// Stand-in for Unity: GameObject, Component, Behaviour, MonoBehaviour and Transform, with the hierarchy and the
// lifecycle calls (OnEnable, OnDisable, OnDestroy found by name, as Unity does).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public Transform transform { get; }
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Adding a component here calls only OnEnable, when the object is active in the hierarchy.
        /// Unity calls Awake first, and this stub never calls it.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Serializer.Init(component);
            _components.Add(component);
            if (activeInHierarchy)
                component.Call("OnEnable");
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _active = value;
            if (wasActive != activeInHierarchy)
                Propagate(!wasActive);
        }

        internal void Propagate(bool enable)
        {
            Transform[] children = transform.children.ToArray();
            foreach (Component component in _components.ToArray())
                component.Call(enable ? "OnEnable" : "OnDisable");
            foreach (Transform child in children)
                if (child.gameObject._active)
                    child.gameObject.Propagate(enable);
        }

        internal void Collect<T>(bool includeInactive, List<T> result)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            result.AddRange(_components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(includeInactive, result);
        }

        internal GameObject Clone(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { _active = _active };
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in _components)
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy._components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copies).transform.Attach(copy.transform);
            return copy;
        }

        /// <summary>
        /// Destroying here calls only OnDestroy; Unity calls OnDisable first on the components of
        /// an active object.
        /// </summary>
        internal void DestroyTree()
        {
            foreach (Component component in _components)
            {
                component.Call("OnDestroy");
                component.destroyed = true;
            }
            foreach (Transform child in transform.children)
                child.gameObject.DestroyTree();
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void GetComponentsInChildren<T>(List<T> result) => GetComponentsInChildren(false, result);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            gameObject.Collect(includeInactive, result);
        }

        internal void Call(string method)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// This Behaviour has no enabled flag, so every component gets OnEnable and OnDisable along
    /// with its object; in Unity a disabled Behaviour gets neither.
    /// </summary>
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            // SetSiblingIndex on a root transform does nothing in this stub; Unity reorders it
            // among the scene's root objects.
            if (parent == null)
                return;
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public void SetParent(Transform newParent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Attach(newParent);
            if (wasActive != gameObject.activeInHierarchy)
                gameObject.Propagate(!wasActive);
        }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }
}
