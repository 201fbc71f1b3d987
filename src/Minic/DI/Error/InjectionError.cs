/*
 * Immutable pair of an injection error kind and a message describing it.
 */
namespace Minic.DI.Error
{
    public class InjectionError
    {
        public readonly InjectionErrorType Error;
        public readonly string Message;

        public InjectionError(InjectionErrorType error, string message)
        {
            Error = error;
            Message = message;
        }
    }
}
