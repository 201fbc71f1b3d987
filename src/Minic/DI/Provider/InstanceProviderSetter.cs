using System;
using System.Collections.Generic;

namespace Minic.DI.Provider
{
    /// <summary>
    /// Returned by AddBinding; adds the binding once it is given a provider.
    /// </summary>
    public class InstanceProviderSetter : IInstanceProviderSetter
    {
        private Type _BindingType;
        private InstanceProviderList _ProviderList;
        /// <summary>
        /// Null when AddBinding recorded an error, so this setter binds nothing.
        /// </summary>
        private Dictionary<Type, IInstanceProvider> _Bindings;

        public InstanceProviderSetter(Type bindingType, InstanceProviderList providerList, Dictionary<Type, IInstanceProvider> bindings)
        {
            _BindingType = bindingType;
            _ProviderList = providerList;
            _Bindings = bindings;
        }

        /// <inheritdoc />
        public IInstanceProviderOptions ToValue(object value)
        {
            return _Bindings == null ? null : Bind(_ProviderList.AddValueProvider(_BindingType, value));
        }

        /// <inheritdoc />
        public IInstanceProviderOptions ToType<T>() where T : new()
        {
            return _Bindings == null ? null : Bind(_ProviderList.AddTypedProvider<T>(_BindingType));
        }

        private IInstanceProviderOptions Bind(IInstanceProvider provider)
        {
            // A null provider means its error was recorded, so the binding is left out.
            if (provider != null)
            {
                _Bindings.Add(_BindingType, provider);
            }
            return provider;
        }
    }
}
