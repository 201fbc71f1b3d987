// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, the inspector attributes and CustomYieldInstruction. Lifecycle work (messages,
// activation, destroy, clone, placeholders) lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal string _Name = string.Empty;
        internal bool _Destroyed;

        public virtual string name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// A destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x._Destroyed;
            bool yNull = (object)y == null || y._Destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && _Destroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Clones a GameObject (or a component's GameObject) with its children, components and field
        /// values; references into the cloned hierarchy point at the clones.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Instantiate(original, parent);
        }

        /// <summary>
        /// Takes effect at the end of the current frame. Null is ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// There is only one scene, so there is nothing to keep the object from.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal bool _ActiveSelf = true;
        private string _Tag = "Untagged";
        internal readonly List<Component> _Components = new List<Component>();
        private readonly RectTransform _Transform;

        public GameObject(string name)
        {
            _Name = name;
            // Every GameObject gets a RectTransform here, while in Unity a new GameObject gets a
            // plain Transform and only UI objects carry a RectTransform.
            _Transform = new RectTransform();
            _Transform._GameObject = this;
            _Components.Add(_Transform);
            Engine.Register(this);
        }

        /// <summary>
        /// Always a RectTransform.
        /// </summary>
        public Transform transform { get { return _Transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// "MainCamera" marks the camera that Camera.main returns.
        /// </summary>
        public string tag
        {
            get { return _Tag; }
            // Any string is accepted as a tag in this stub, while Unity throws when the tag is not
            // defined in the project's tag list.
            set { _Tag = value; }
        }

        public bool activeSelf { get { return _ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!_ActiveSelf)
                {
                    return false;
                }
                Transform parent = _Transform._Parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_ActiveSelf == value || _Destroyed)
            {
                return;
            }
            bool before = activeInHierarchy;
            _ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
            {
                Engine.PropagateActivation(this, after);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                return _Transform;
            }
            // TextMesh brings its MeshRenderer, as it requires one.
            if (type == typeof(TextMesh) && GetComponent<MeshRenderer>() == null)
            {
                AddComponent(typeof(MeshRenderer));
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, component);
            Engine.FillPlaceholders(component);
            if (activeInHierarchy && !component._Destroyed)
            {
                Engine.Activate(component);
            }
            return component;
        }

        /// <summary>
        /// First component assignable to T (base classes and interfaces included), or null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component component in _Components)
            {
                if (component is T match && !component._Destroyed)
                {
                    return match;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component component in _Components)
            {
                if (component is T match && !component._Destroyed)
                {
                    result.Add(match);
                }
            }
            return result.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject _GameObject;
        internal bool _Awoken;
        internal bool _Started;
        internal bool _EnableSent;

        public GameObject gameObject { get { return _GameObject; } }

        public Transform transform { get { return _GameObject.transform; } }

        public override string name
        {
            get { return _GameObject != null ? _GameObject.name : _Name; }
            set
            {
                if (_GameObject != null)
                {
                    _GameObject.name = value;
                }
            }
        }

        public string tag
        {
            get { return _GameObject.tag; }
            set { _GameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _GameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object, then each parent up to the root.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            // Inactive objects are not skipped in this walk, while Unity's GetComponentInParent
            // without includeInactive returns only components on active objects.
            for (Transform current = transform; current != null; current = current._Parent)
            {
                T match = current.gameObject.GetComponent<T>();
                if (match != null)
                {
                    return match;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        private bool _Enabled = true;

        /// <summary>
        /// Disabled behaviours get no Start or Update; toggling sends OnEnable/OnDisable while the
        /// object is active.
        /// </summary>
        public bool enabled
        {
            get { return _Enabled; }
            set
            {
                if (_Enabled == value)
                {
                    return;
                }
                _Enabled = value;
                if (_Destroyed || _GameObject == null)
                {
                    return;
                }
                if (value)
                {
                    if (_Awoken && _GameObject.activeInHierarchy)
                    {
                        Engine.Activate(this);
                    }
                }
                else
                {
                    Engine.Deactivate(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    /// <summary>
    /// A coroutine step that waits while keepWaiting is true.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }
}
