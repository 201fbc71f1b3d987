/*
 * Exception carrying the InjectionErrorType beside its message, so callers can branch on kind.
 */
using System;

namespace Minic.DI.Error
{
    public class InjectionException : Exception
    {
        public readonly InjectionErrorType Error;

        public InjectionException(InjectionErrorType error, string message) : base(message)
        {
            Error = error;
        }
    }
}
