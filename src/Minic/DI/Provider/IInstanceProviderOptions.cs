/*
 * Lets a provider be given a callback that takes an object.
 */
namespace Minic.DI.Provider
{
    using System;
    
    public interface IInstanceProviderOptions
    {
        void SetPostInjectionCallback(Action<object> postInjectionCallback);
    }
}
