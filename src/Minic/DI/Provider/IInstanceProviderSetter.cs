/*
 * Completes a binding with either a value or a type T that has a parameterless constructor, and
 * returns its options.
 */
namespace Minic.DI.Provider
{
    public interface IInstanceProviderSetter
    {
        IInstanceProviderOptions ToValue(object value);
        IInstanceProviderOptions ToType<T>() where T : new();
    }
}
