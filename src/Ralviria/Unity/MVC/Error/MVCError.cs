namespace Ralviria.Unity.MVC.Error
{
	/// <summary>
	/// Describes an MVC binding failure as a value, without throwing.
	/// </summary>
	public class MVCError
	{
		public readonly MVCErrorType Error;
		public readonly string Message;

		public MVCError(MVCErrorType error, string message)
		{
			Error = error;
			Message = message;
		}
	}
}
