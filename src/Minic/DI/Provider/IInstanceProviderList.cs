/*
 * Declares how providers are added for a target type: from a fixed value, or from a type T that
 * has a parameterless constructor.
 */
namespace Minic.DI.Provider
{
    using System;

    public interface IInstanceProviderList
    {
        IInstanceProvider AddValueProvider(Type targetType, object value);
        IInstanceProvider AddTypedProvider<T> (Type targetType) where T : new(); 
    }
}
