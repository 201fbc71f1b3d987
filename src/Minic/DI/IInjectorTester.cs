/*
 * Extends the injector with binding and provider counts for inspection.
 */
namespace Minic.DI
{
    public interface IInjectorTester : IInjector
    {
        int BindingCount { get; }
        int ProviderCount { get; }
    }
}
