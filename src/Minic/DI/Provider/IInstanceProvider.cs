/*
 * Declares a provider that yields an instance of InstanceType, reports through isNew whether the
 * instance was created, and exposes a post-injection callback.
 */
namespace Minic.DI.Provider
{
    using System;
    
    public interface IInstanceProvider : IInstanceProviderOptions
    {
        Type InstanceType { get; }
        Action<object> PostInjectionCallback { get; }
        void GetInstance (out object instance, out bool isNew);
    }
}
