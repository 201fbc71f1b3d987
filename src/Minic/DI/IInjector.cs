/*
 * Declares a dependency injector. A binding is added per type and set to a value or a type,
 * InjectInto handles a container with an optional member injector, and errors are read by index
 * below ErrorCount.
 */
namespace Minic.DI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Error;
    using Provider;
    
    public interface IInjector
    {
        int ErrorCount { get; }

        IInstanceProviderSetter AddBinding<T>();
        bool HasBindingForType(Type type);
        InjectionError GetError(int index);
        void InjectInto(object container, IMemberInjector injectionOverride = null);
        T GetInstance<T>();
        IEnumerator<T> GetAssignableInstances<T>();
    }
}
