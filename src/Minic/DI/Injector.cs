/*
 * Keeps two maps: binding type to provider, and container type to the cached reflection of its
 * injectable members. AddBinding hands back a setter that writes into the binding map once it is
 * given a value or a type. Injecting a container or requesting any instance marks injection as
 * started, after which AddBinding only records an error. An instance request goes through the
 * bound provider, and a newly provided instance is itself injected and then passed to its
 * post-injection callback, so dependencies are filled recursively on first use.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Minic.DI.Error;
using Minic.DI.Provider;
using Minic.DI.Reflection;

namespace Minic.DI
{
    /// <summary>
    /// Binds types to providers and fills [Inject] fields and properties from them. Instances are
    /// created and injected on first request; once injection has begun no binding may be added.
    /// Errors are thrown as InjectionException when throwErrors is set, else recorded.
    /// </summary>
    public class Injector : IInjectorTester
    {
        private bool _ThrowErrors;
        /// <summary>
        /// Set by InjectInto and by every instance request, including GetInstance&lt;T&gt; called
        /// before any injection, so all bindings must be added before either is used.
        /// </summary>
        private bool _InjectionStarted;
        /// <summary>
        /// Keyed by the requested binding type; several keys may share one provider held in
        /// _ProviderList.
        /// </summary>
        private Dictionary<Type, IInstanceProvider> _Bindings;
        private InstanceProviderList _ProviderList;
        /// <summary>
        /// Keyed by concrete container type, so reflection over a type runs once however many
        /// objects of that type are injected.
        /// </summary>
        private Dictionary<Type, ReflectionCache> _ReflectionCaches;
        private List<InjectionError> _Errors;

        public Injector(bool throwErrors)
        {
            _ThrowErrors = throwErrors;
            _Bindings = new Dictionary<Type, IInstanceProvider>();
            _ProviderList = new InstanceProviderList(this);
            _ReflectionCaches = new Dictionary<Type, ReflectionCache>();
            _Errors = new List<InjectionError>();
        }

        /// <inheritdoc />
        public int ErrorCount { get { return _Errors.Count; } }
        /// <inheritdoc />
        public int BindingCount { get { return _Bindings.Count; } }
        /// <inheritdoc />
        public int ProviderCount { get { return _ProviderList.Count; } }

        /// <inheritdoc />
        public IInstanceProviderSetter AddBinding<T>()
        {
            if (_InjectionStarted)
            {
                AddError(InjectionErrorType.BindingAfterInjection, "Binding for " + typeof(T) + " added after injection has begun");
            }
            else if (_Bindings.ContainsKey(typeof(T)))
            {
                AddError(InjectionErrorType.AlreadyAddedBindingForType, "Already added binding for " + typeof(T));
            }
            else
            {
                return new InstanceProviderSetter(typeof(T), _ProviderList, _Bindings);
            }
            // Reached only after an error was recorded; with no binding map, the setter's ToValue
            // and ToType add no provider and return null.
            return new InstanceProviderSetter(typeof(T), _ProviderList, null);
        }

        /// <inheritdoc />
        public bool HasBindingForType(Type type)
        {
            return _Bindings.ContainsKey(type);
        }

        /// <inheritdoc />
        public InjectionError GetError(int index)
        {
            return _Errors[index];
        }

        /// <inheritdoc />
        public void InjectInto(object container, IMemberInjector injectionOverride = null)
        {
            _InjectionStarted = true;

            ReflectionCache cache;
            // Looked up by runtime type, so a subclass instance gets its own cache rather than
            // sharing one with its base type.
            if (_ReflectionCaches.TryGetValue(container.GetType(), out cache) == false)
            {
                cache = new ReflectionCache(container.GetType());
                _ReflectionCaches.Add(container.GetType(), cache);
            }

            // The override is asked first; members it does not inject come from the bindings.
            foreach (FieldInfo fieldInfo in cache.Fields)
            {
                if (injectionOverride == null || injectionOverride.InjectIntoField(fieldInfo, container) == false)
                {
                    object instance = GetInstance(fieldInfo.FieldType, container);
                    // GetInstance returns null when no binding exists and the error is recorded
                    // instead of thrown; the member then keeps its current value.
                    if (instance != null)
                    {
                        fieldInfo.SetValue(container, instance);
                    }
                }
            }
            foreach (PropertyInfo propertyInfo in cache.Properties)
            {
                if (injectionOverride == null || injectionOverride.InjectIntoProperty(propertyInfo, container) == false)
                {
                    object instance = GetInstance(propertyInfo.PropertyType, container);
                    if (instance != null)
                    {
                        propertyInfo.SetValue(container, instance);
                    }
                }
            }
        }

        /// <inheritdoc />
        public T GetInstance<T>()
        {
            // Passes no container, so a missing-binding error names only the requested type.
            return (T)GetInstance(typeof(T), null);
        }

        /// <inheritdoc />
        public IEnumerator<T> GetAssignableInstances<T>()
        {
            // Lazy: providers are reached only as the caller advances the enumerator, and each
            // yielded instance is created and injected on that step if it is new.
            foreach (IInstanceProvider provider in _ProviderList.Providers)
            {
                if (typeof(T).IsAssignableFrom(provider.InstanceType))
                {
                    yield return (T)GetInstance(provider);
                }
            }
        }

        internal void AddError(InjectionErrorType error, string message)
        {
            // When throwing, the error is not added to _Errors, so ErrorCount counts only recorded
            // errors.
            if (_ThrowErrors)
            {
                throw new InjectionException(error, message);
            }
            _Errors.Add(new InjectionError(error, message));
        }

        private object GetInstance(Type type, object container)
        {
            _InjectionStarted = true;

            IInstanceProvider provider;
            if (_Bindings.TryGetValue(type, out provider) == false)
            {
                AddError(InjectionErrorType.CanNotFindBindingForType, "Can not find binding for " + type + (container == null ? "" : " in " + container.GetType()));
                return null;
            }
            return GetInstance(provider);
        }

        private object GetInstance(IInstanceProvider provider)
        {
            object instance;
            bool isNew;
            provider.GetInstance(out instance, out isNew);

            // Only the call that made the instance injects it, so each instance is injected once.
            if (isNew)
            {
                // Example: with IFoo bound to value foo, the first GetInstance<IFoo>() gets isNew
                // true, fills foo's [Inject] members and then runs the callback, so the callback
                // sees a fully injected object. A second call gets the same foo with isNew false
                // and returns it untouched.
                InjectInto(instance);
                if (provider.PostInjectionCallback != null)
                {
                    provider.PostInjectionCallback(instance);
                }
            }
            return instance;
        }
    }
}
