namespace Ralviria.Unity.MVC.Signaling
{
	/// <summary>
	/// Signal command binding interface.
	/// </summary>
	public interface ISignalCommandBinding<TCommand> where TCommand: ICommand, new()
	{
		#region Methods
		
		/// <summary>
		/// Binds the specified command type.
		/// </summary>
		/// <returns>The command binding.</returns>
		/// <typeparam name="TCommand2">The command type.</typeparam>
		ISignalCommandBinding<TCommand> ToCommand<TCommand2>() where TCommand2: TCommand, new();		
	
		#endregion
	}
}
