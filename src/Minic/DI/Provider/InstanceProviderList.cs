/*
 * Owns the providers, keyed by the concrete type they provide rather than by binding type, and
 * reports conflicts through the Injector's AddError. Each add reuses the provider already held for
 * that concrete type when it is the same kind: the same value object, or a new-instance provider
 * of the same T. Otherwise it records a conflict and returns null. When no provider is held yet,
 * it creates and stores one, which the setter then binds.
 */
using System;
using System.Collections.Generic;
using Minic.DI.Error;

namespace Minic.DI.Provider
{
    /// <summary>
    /// Holds one provider per instance type, so a value or a type bound under several binding types
    /// is provided, and injected, as one instance.
    /// </summary>
    public class InstanceProviderList : IInstanceProviderList
    {
        private Injector _Injector;
        private Dictionary<Type, IInstanceProvider> _Providers;

        public InstanceProviderList(Injector injector)
        {
            _Injector = injector;
            _Providers = new Dictionary<Type, IInstanceProvider>();
        }

        public int Count { get { return _Providers.Count; } }
        /// <summary>
        /// Enumerated by GetAssignableInstances; it holds one entry per concrete type, not one per
        /// binding.
        /// </summary>
        public IEnumerable<IInstanceProvider> Providers { get { return _Providers.Values; } }

        /// <summary>
        /// Returns null when the error is recorded instead of thrown.
        /// </summary>
        public IInstanceProvider AddValueProvider(Type targetType, object value)
        {
            // IsInstanceOfType is false for null, so a null value is rejected here and
            // value.GetType() below is never reached with null.
            if (targetType.IsInstanceOfType(value) == false)
            {
                _Injector.AddError(InjectionErrorType.ValueNotAssignableToBindingType, "Value " + value + " is not assignable to " + targetType);
                return null;
            }

            IInstanceProvider provider;
            if (_Providers.TryGetValue(value.GetType(), out provider))
            {
                ValueProvider valueProvider = provider as ValueProvider;
                // Example: binding IA and IB both to value x of class X finds X's provider on the
                // second call and reuses it. Binding IC to another X object y fails here, because
                // == on object compares references.
                if (valueProvider != null && valueProvider.Value == value)
                {
                    return provider;
                }
                _Injector.AddError(InjectionErrorType.AlreadyAddedTypeWithDifferentProvider, "Type " + value.GetType() + " is already provided by another provider");
                return null;
            }

            provider = new ValueProvider(value);
            _Providers.Add(value.GetType(), provider);
            return provider;
        }

        /// <summary>
        /// Returns null when the error is recorded instead of thrown.
        /// </summary>
        public IInstanceProvider AddTypedProvider<T>(Type targetType) where T : new()
        {
            if (targetType.IsAssignableFrom(typeof(T)) == false)
            {
                _Injector.AddError(InjectionErrorType.TypeNotAssignableToTarget, "Type " + typeof(T) + " is not assignable to " + targetType);
                return null;
            }

            IInstanceProvider provider;
            if (_Providers.TryGetValue(typeof(T), out provider))
            {
                // A ValueProvider already held for T makes ToType<T>() conflict, even though T
                // could be constructed.
                if (provider is NewInstanceProvider<T>)
                {
                    return provider;
                }
                _Injector.AddError(InjectionErrorType.AlreadyAddedTypeWithDifferentProvider, "Type " + typeof(T) + " is already provided by another provider");
                return null;
            }

            provider = new NewInstanceProvider<T>();
            _Providers.Add(typeof(T), provider);
            return provider;
        }
    }
}
