using System;

namespace Ralviria.Unity.MVC.Error
{
	/// <summary>
	/// Thrown form of an MVC binding failure, used when the context throws injection errors.
	/// </summary>
	public class MVCException : Exception
	{
		public readonly MVCErrorType Error;

		public MVCException(MVCErrorType error, string message) : base(message)
		{
			Error = error;
		}
	}
}
