// Stand-in for the Unity engine's player loop internals: the scene registry, script messages
// (found by reflection), activation, Start/Update, deferred and immediate destroy, Instantiate's
// deep clone and the blank placeholders that stand in for scene and prefab data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object lifecycle over static lists shared by all objects: Register and
    /// Attach index new objects, components, cameras and colliders, and Link keeps parents,
    /// children and roots in step. Activation sends Awake, then OnEnable and OnDisable, through
    /// Send, which finds each message by reflection and caches the result per type and name.
    /// RunFrame gathers the scripts once, sends Start and then Update, and ends with the destroys
    /// queued by DestroyLater. Instantiate deep-clones a hierarchy through a map from originals to
    /// copies. FillPlaceholders fills serialized fields that are still null, and Reset destroys
    /// everything and empties every list.
    /// </summary>
    internal static class Engine
    {
        private const BindingFlags DECLARED_INSTANCE = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;


        internal static readonly List<GameObject> _Objects = new List<GameObject>();
        internal static readonly List<Transform> _Roots = new List<Transform>();
        internal static readonly List<Camera> _Cameras = new List<Camera>();
        internal static readonly List<Collider2D> _Colliders = new List<Collider2D>();

        private static readonly List<Object> _PendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _Messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<Type> _FillPath = new List<Type>();

        #region Registry

        internal static void Register(GameObject gameObject)
        {
            _Objects.Add(gameObject);
            _Roots.Add(gameObject.transform);
        }

        internal static void Attach(GameObject gameObject, Component component)
        {
            component._GameObject = gameObject;
            gameObject._Components.Add(component);
            if (component is Camera camera)
            {
                _Cameras.Add(camera);
            }
            else if (component is Collider2D collider)
            {
                _Colliders.Add(collider);
            }
        }

        /// <summary>
        /// Live objects in creation order.
        /// </summary>
        internal static List<GameObject> LiveObjects()
        {
            _Objects.RemoveAll(o => o._Destroyed);
            return new List<GameObject>(_Objects);
        }

        /// <summary>
        /// Puts child under parent (null: a root) at the end, without any message.
        /// </summary>
        internal static void Link(Transform child, Transform parent)
        {
            if (child._Parent != null)
            {
                child._Parent._Children.Remove(child);
            }
            else
            {
                _Roots.Remove(child);
            }
            child._Parent = parent;
            if (parent != null)
            {
                parent._Children.Add(child);
            }
            else
            {
                _Roots.Add(child);
            }
        }

        internal static void Reset()
        {
            foreach (Transform root in _Roots.ToArray())
            {
                DestroyNow(root.gameObject);
            }
            foreach (GameObject gameObject in _Objects.ToArray())
            {
                DestroyNow(gameObject);
            }
            _Objects.Clear();
            _Roots.Clear();
            _Cameras.Clear();
            _Colliders.Clear();
            _PendingDestroy.Clear();
        }

        #endregion

        #region Messages

        /// <summary>
        /// The method named message with the given parameters, declared on the type or any base
        /// class (private and generic bases included), or null.
        /// </summary>
        private static MethodInfo FindMessage(Type type, string message, Type[] parameters)
        {
            (Type, string) key = (type, message);
            MethodInfo method;
            if (_Messages.TryGetValue(key, out method))
            {
                return method;
            }
            for (Type current = type; current != null && current != typeof(MonoBehaviour); current = current.BaseType)
            {
                method = current.GetMethod(message, DECLARED_INSTANCE, null, parameters, null);
                if (method != null)
                {
                    break;
                }
            }
            _Messages[key] = method;
            return method;
        }

        /// <summary>
        /// Calls the message on a MonoBehaviour if its class has it. As in Unity, an exception
        /// thrown by a script is logged and the loop goes on.
        /// </summary>
        internal static void Send(Component component, string message, params object[] arguments)
        {
            if (!(component is MonoBehaviour) || component._Destroyed)
            {
                return;
            }
            Type[] types = new Type[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
            {
                types[i] = arguments[i].GetType();
            }
            MethodInfo method = FindMessage(component.GetType(), message, types);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Exception inner = exception.InnerException ?? exception;
                // Errors go to standard error here, while Unity writes them to its own console
                // log.
                Console.Error.WriteLine(component.GetType().Name + "." + message + ": " + inner);
            }
        }

        #endregion

        #region Activation

        /// <summary>
        /// Awake the first time, then OnEnable if the component is an enabled behaviour and its
        /// object is still active.
        /// </summary>
        internal static void Activate(Component component)
        {
            if (component._Destroyed)
            {
                return;
            }
            if (!component._Awoken)
            {
                component._Awoken = true;
                Send(component, "Awake");
            }
            if (component._Destroyed || !component.gameObject.activeInHierarchy)
            {
                return;
            }
            if (component is Behaviour behaviour && behaviour.enabled && !component._EnableSent)
            {
                component._EnableSent = true;
                Send(component, "OnEnable");
            }
        }

        internal static void Deactivate(Component component)
        {
            if (component._EnableSent)
            {
                component._EnableSent = false;
                Send(component, "OnDisable");
            }
        }

        /// <summary>
        /// The object's active-in-hierarchy state changed: activate or deactivate its components and
        /// those of its children that are active themselves.
        /// </summary>
        internal static void PropagateActivation(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject._Components.ToArray())
            {
                if (gameObject._Destroyed || gameObject.activeInHierarchy != active)
                {
                    return;
                }
                if (active)
                {
                    Activate(component);
                }
                else
                {
                    Deactivate(component);
                }
            }
            foreach (Transform child in gameObject.transform._Children.ToArray())
            {
                if (child.gameObject._ActiveSelf && !child._Destroyed && child.gameObject.activeInHierarchy == active)
                {
                    PropagateActivation(child.gameObject, active);
                }
            }
        }

        #endregion

        #region Frame

        /// <summary>
        /// Start (once, before the first Update) then Update, for enabled behaviours of active
        /// objects that exist when the frame begins; then the deferred destroys.
        /// </summary>
        internal static void RunFrame()
        {
            List<Component> behaviours = new List<Component>();
            foreach (GameObject gameObject in LiveObjects())
            {
                foreach (Component component in gameObject._Components)
                {
                    if (component is MonoBehaviour)
                    {
                        behaviours.Add(component);
                    }
                }
            }
            foreach (Component component in behaviours)
            {
                if (!component._Started && IsRunning(component))
                {
                    component._Started = true;
                    Send(component, "Start");
                }
            }
            // Only Start and Update are sent in a frame; Unity's LateUpdate and FixedUpdate are
            // never called by this stub.
            foreach (Component component in behaviours)
            {
                if (component._Started && IsRunning(component))
                {
                    Send(component, "Update");
                }
            }
            FlushDestroys();
        }

        private static bool IsRunning(Component component)
        {
            return !component._Destroyed && component._Awoken && ((Behaviour)component).enabled && component.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Sends an application message to every script on an active object.
        /// </summary>
        internal static void Broadcast(string message, params object[] arguments)
        {
            foreach (GameObject gameObject in LiveObjects())
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in gameObject._Components.ToArray())
                {
                    Send(component, message, arguments);
                }
            }
        }

        #endregion

        #region Destroy

        internal static void DestroyLater(Object target)
        {
            if ((object)target == null || target._Destroyed)
            {
                return;
            }
            _PendingDestroy.Add(target);
        }

        internal static void FlushDestroys()
        {
            while (_PendingDestroy.Count > 0)
            {
                Object[] pending = _PendingDestroy.ToArray();
                _PendingDestroy.Clear();
                foreach (Object target in pending)
                {
                    DestroyNow(target);
                }
            }
        }

        /// <summary>
        /// Disables, sends OnDestroy (to awoken scripts), detaches from the parent and marks the
        /// object and everything under it destroyed.
        /// </summary>
        internal static void DestroyNow(Object target)
        {
            if ((object)target == null || target._Destroyed)
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                if (gameObject.activeInHierarchy)
                {
                    PropagateActivation(gameObject, false);
                }
                if (gameObject._Destroyed)
                {
                    return;
                }
                Transform transform = gameObject.transform;
                if (transform._Parent != null)
                {
                    transform._Parent._Children.Remove(transform);
                }
                else
                {
                    _Roots.Remove(transform);
                }
                DestroyTree(gameObject);
            }
            else if (target is Component component)
            {
                if (component is Transform)
                {
                    // A Transform is skipped silently here, while Unity refuses to destroy it and
                    // logs an error.
                    return;
                }
                Deactivate(component);
                if (component._Awoken)
                {
                    Send(component, "OnDestroy");
                }
                component._Destroyed = true;
                if (component._GameObject != null)
                {
                    component._GameObject._Components.Remove(component);
                }
            }
            else
            {
                target._Destroyed = true;
            }
        }

        private static void DestroyTree(GameObject gameObject)
        {
            if (gameObject._Destroyed)
            {
                return;
            }
            foreach (Component component in gameObject._Components.ToArray())
            {
                if (component._Awoken && !component._Destroyed)
                {
                    Send(component, "OnDestroy");
                }
            }
            foreach (Transform child in gameObject.transform._Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component component in gameObject._Components)
            {
                component._Destroyed = true;
            }
            gameObject._Destroyed = true;
        }

        #endregion

        #region Placeholders

        /// <summary>
        /// Gives each serialized field of a project component that is still null a blank value, as
        /// scene and prefab data would: a component type gets a child object named after the field
        /// carrying that component (filled the same way, stopping where a type repeats on the path),
        /// a GameObject or Transform a blank child, Sprite and AudioClip a blank asset, a
        /// [Serializable] class a new instance, arrays and lists empty, strings empty.
        /// </summary>
        internal static void FillPlaceholders(Component component)
        {
            Type type = component.GetType();
            if (IsStandInType(type))
            {
                return;
            }
            _FillPath.Add(type);
            try
            {
                FillFields(component, type, component.gameObject);
            }
            finally
            {
                _FillPath.RemoveAt(_FillPath.Count - 1);
            }
        }

        private static void FillFields(object target, Type type, GameObject owner)
        {
            for (Type current = type; current != null && current != typeof(object) && !IsStandInType(current); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(DECLARED_INSTANCE))
                {
                    if (!IsSerialized(field) || field.GetValue(target) != null)
                    {
                        continue;
                    }
                    object value = Placeholder(field.FieldType, field.Name, owner);
                    if (value != null)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
        }

        private static object Placeholder(Type type, string name, GameObject owner)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (type == typeof(GameObject))
            {
                return NewChild(name, owner);
            }
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                return NewChild(name, owner).transform;
            }
            // A component field gets a new child object carrying that component, while in Unity an
            // unassigned reference field simply stays null.
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.ContainsGenericParameters || _FillPath.Contains(type)
                    || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
                {
                    return null;
                }
                return NewChild(name, owner).AddComponent(type);
            }
            if (type == typeof(Sprite))
            {
                return new Sprite(name, null, new Rect(), new Vector2());
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip(name, 0, 1, 44100);
            }
            if (IsSerializableClass(type) && !_FillPath.Contains(type))
            {
                object instance = NewInstance(type);
                _FillPath.Add(type);
                try
                {
                    FillFields(instance, type, owner);
                }
                finally
                {
                    _FillPath.RemoveAt(_FillPath.Count - 1);
                }
                return instance;
            }
            return null;
        }

        /// <summary>
        /// The stand-in's own types carry no scene data.
        /// </summary>
        private static bool IsStandInType(Type type)
        {
            string space = type.Namespace;
            return space != null && (space == "UnityEngine" || space.StartsWith("UnityEngine.", StringComparison.Ordinal));
        }

        private static GameObject NewChild(string name, GameObject owner)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        private static bool IsSerializableClass(Type type)
        {
            if (!type.IsClass || type.IsAbstract || !type.IsDefined(typeof(SerializableAttribute), false))
            {
                return false;
            }
            if (typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || IsStandInType(type))
            {
                return false;
            }
            return type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal);
        }

        private static object NewInstance(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        #endregion

        #region Instantiate

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original is GameObject gameObject)
            {
                return CloneHierarchy(gameObject, parent, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            }
            if (original is Component component)
            {
                Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CloneHierarchy(component.gameObject, parent, map);
                return (Object)map[component];
            }
            Object copy = original.ShallowCopy();
            copy._Name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Copies the hierarchy (inactive parts stay inactive), then every instance field of every
        /// component with references into the hierarchy remapped, then puts the copy under parent
        /// keeping its local values, and wakes it if it is active.
        /// </summary>
        private static GameObject CloneHierarchy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            List<KeyValuePair<Component, Component>> components = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneObject(original, null, map, components);
            root._Name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in components)
            {
                // Every instance field is copied, including private fields without SerializeField,
                // while Unity's Instantiate copies only serialized fields and leaves the others at
                // the values the new instance starts with.
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), typeof(Component), map);
            }
            Link(root.transform, parent);
            if (root.activeInHierarchy)
            {
                PropagateActivation(root, true);
            }
            return root;
        }

        private static GameObject CloneObject(GameObject original, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> components)
        {
            GameObject copy = new GameObject(original.name);
            copy._ActiveSelf = original._ActiveSelf;
            if (parent != null)
            {
                Link(copy.transform, parent);
            }
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.CopyLocalValues(original.transform);
            foreach (Component component in original._Components)
            {
                if (component is Transform || component._Destroyed)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                Attach(copy, clone);
                map[component] = clone;
                components.Add(new KeyValuePair<Component, Component>(component, clone));
            }
            foreach (Transform child in original.transform._Children)
            {
                if (!child._Destroyed)
                {
                    CloneObject(child.gameObject, copy.transform, map, components);
                }
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Type type, Type stopAt, Dictionary<object, object> map)
        {
            for (Type current = type; current != null && current != stopAt && current != typeof(object); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(DECLARED_INSTANCE))
                {
                    object value;
                    if (TryCloneValue(field.GetValue(source), map, out value))
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        /// <summary>
        /// Engine objects are remapped to their clones (or kept when outside the hierarchy); values,
        /// strings, arrays, lists and [Serializable] classes are copied. Anything else (delegates,
        /// events, dictionaries, services) is not copied: the clone keeps the value its own
        /// constructor gave it, as nothing of it is serialized.
        /// </summary>
        private static bool TryCloneValue(object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null || value is string)
            {
                return true;
            }
            if (value is Object engineObject)
            {
                object mapped;
                if (map.TryGetValue(engineObject, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            Type type = value.GetType();
            if (type.IsValueType)
            {
                return true;
            }
            if (value is Array array)
            {
                if (array.Rank != 1)
                {
                    result = array.Clone();
                    return true;
                }
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element;
                    copy.SetValue(TryCloneValue(array.GetValue(i), map, out element) ? element : array.GetValue(i), i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element;
                    copy.Add(TryCloneValue(item, map, out element) ? element : item);
                }
                result = copy;
                return true;
            }
            if (IsSerializableClass(type))
            {
                object done;
                if (map.TryGetValue(value, out done))
                {
                    result = done;
                    return true;
                }
                object copy = NewInstance(type);
                map[value] = copy;
                CopyFields(value, copy, type, typeof(object), map);
                result = copy;
                return true;
            }
            return false;
        }

        #endregion
    }
}
